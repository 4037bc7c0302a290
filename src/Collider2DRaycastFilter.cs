/*
 * Limits UI raycast hits on a RectTransform to its Collider2D shape, so a press inside the
 * rectangle but outside the collider goes through. Awake caches both components, which
 * RequireComponent keeps present.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent (typeof(RectTransform), typeof(Collider2D))]
public class Collider2DRaycastFilter : BaseMonoBehaviour, ICanvasRaycastFilter {

	
	Collider2D myCollider;
	RectTransform rectTransform;

	void Awake ()
	{
		myCollider = GetComponent<Collider2D> ();
		rectTransform = GetComponent<RectTransform> ();
	}

	#region ICanvasRaycastFilter implementation

	public bool IsRaycastLocationValid (Vector2 screenPos, Camera eventCamera)
	{
		Vector3 worldPos = Vector3.zero;
		// The screen point is mapped onto the rect's plane in world space. If that fails there is
		// no hit; otherwise the collider decides.
		bool hit = RectTransformUtility.ScreenPointToWorldPointInRectangle (rectTransform, screenPos, eventCamera, out worldPos);
		if (hit) {
			hit = myCollider.OverlapPoint (worldPos);
		}
		return hit;
	}

	#endregion
}
