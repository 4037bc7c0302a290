/*
 * Turns pointer input on the map image into map camera commands. GetRelativePoint converts screen
 * positions into 0..1 coordinates within the rect. While the pointer hovers, Update feeds that
 * point to the camera manager as the map focus point; a drag moves the map camera by the change
 * between successive points; and two clicks within doubleClickDelay centre the game camera on the
 * focus point and close the overview. InitCam must be called before pointer events so the
 * conversion uses the UI camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapOverviewMapHolderUI : BaseMonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IBeginDragHandler, IEndDragHandler {
    [SerializeField]
	private RectTransform rectTransform;
	private Camera uiCamera;

	private Vector3 lastDragPos;
	private bool isDragging;

	/// <summary>
	/// Seconds allowed between the two clicks of a double-click.
	/// </summary>
	private float doubleClickDelay = 0.4f;
	/// <summary>
	/// Time of a pending first click; 0 means none is pending.
	/// </summary>
	private float lastClickTime;

	private bool isFocused;

	public void InitCam() {
		uiCamera = UIManager.instance.mainCamera;
	}

	public void OnPointerEnter(PointerEventData pointerEventData) {
		isFocused = true;
		CameraManager.instance.SetMapFocusPoint(GetRelativePoint(Input.mousePosition));
	}

	public void OnPointerExit(PointerEventData pointerEventData) {
		isFocused = false;
	}

	/// <summary>
	/// Clears hover when the object is disabled, so a panel hidden while hovered does not keep
	/// moving the focus point once shown again.
	/// </summary>
	private void OnDisable() {
		isFocused = false;
	}

	public void OnPointerClick(PointerEventData pointerEventData) {
		// A first click at 10.0 s followed by a second at 10.3 s is under 0.4 s, so it counts as a
		// double-click. Resetting to 0 makes a third click start a new pair.
		if(lastClickTime != 0f && (Time.time - lastClickTime < doubleClickDelay)) {
			FocusGameCamera();

			lastClickTime = 0f;
			return;
		}
		lastClickTime = Time.time;
	}

	private void Update() {
		// Drops a first click that was not followed by a second within the delay.
		if(lastClickTime != 0f && (Time.time - lastClickTime > doubleClickDelay)) {
			lastClickTime = 0f;
		}

		if(isFocused) {
			CameraManager.instance.SetMapFocusPoint(GetRelativePoint(Input.mousePosition));
		}
	}

	/// <summary>
	/// Turns camera control and map mode back to normal as Close does, after centring on the
	/// hovered map point, and then asks GameUI to close the panel.
	/// </summary>
	private void FocusGameCamera() {
		CameraManager.instance.CentreOnMapFocusPosition();
		CameraManager.instance.SetEnabled(true);

		GlobalAssetManager.Instance.ChangeMapMode(false);

		GameUI.instance.CloseMapOverviewPanel(true);
	}

	public void OnBeginDrag(PointerEventData eventData) {
		lastDragPos = GetRelativePoint(Input.mousePosition);
		isDragging = true;
	}

	public void OnDrag(PointerEventData eventData) {
		if(isDragging) {
			Vector2 relativePos = GetRelativePoint(Input.mousePosition);
			// Passes the new and previous relative points. Storing the new point makes each call
			// move the camera only by the latest step.
			CameraManager.instance.MoveMapCam(relativePos, lastDragPos);
			lastDragPos = relativePos;
		}
	}

	/// <summary>
	/// Converts a screen point into rect-local coordinates, shifts them by half the rect size and
	/// divides by the size. In an 800×600 rect, local (-400,-300) becomes (0,0), (0,0) becomes
	/// (0.5,0.5) and (400,300) becomes (1,1). Points outside the rect fall outside 0..1.
	/// </summary>
	public Vector2 GetRelativePoint(Vector2 point) {
		Vector2 localCursor = Vector2.zero;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, point, uiCamera, out localCursor);

		localCursor.x += (rectTransform.rect.size.x * 0.5f);
		localCursor.y += (rectTransform.rect.size.y * 0.5f);

		localCursor.x /= rectTransform.rect.size.x;
		localCursor.y /= rectTransform.rect.size.y;

		return localCursor;
	}

	public void OnEndDrag(PointerEventData eventData) {
		isDragging = false;
	}
}
