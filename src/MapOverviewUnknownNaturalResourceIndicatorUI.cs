/*
 * Question-mark marker for an unknown natural resource, kept over a map coordinate as the camera
 * moves.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewUnknownNaturalResourceIndicatorUI : AssetPoolItem {
	public RectTransform mainRect;
	RectTransform holderTfm;
	FloorIntVector2 coord;

	public void Init (FloorIntVector2 coord, RectTransform holderTfm) {
		this.holderTfm = holderTfm;
		this.coord = coord;
	}

	public void CustomUpdate () {
		Vector3 worldIndPos = CameraManager.instance.GetPosForWorldObj(coord);

		// Hidden once more than 2% outside the 0 to 1 range on either axis; it is still moved, so
		// it is in place when it comes back.
		if (worldIndPos.x < -.02f || worldIndPos.x > 1.02f || worldIndPos.y < -.02f || worldIndPos.y > 1.02f) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}

		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, worldIndPos.x * holderTfm.rect.width, 0f);
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, worldIndPos.y * holderTfm.rect.height, 0f);
	}
}
