/*
 * Unknown water content marker, placed over a spot's coordinate and moved each frame by the
 * sub-panel's Update.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewUnknownWaterContentIndicatorUI : AssetPoolItem {
	public RectTransform mainRect;
	RectTransform holderTfm;
	FloorIntVector2 coord;

	public void Init (FloorIntVector2 coord, RectTransform holderTfm) {
		this.holderTfm = holderTfm;
		this.coord = coord;
	}

	public void CustomUpdate () {
		Vector3 worldIndPos = CameraManager.instance.GetPosForWorldObj(coord);

		if (worldIndPos.x < -.02f || worldIndPos.x > 1.02f || worldIndPos.y < -.02f || worldIndPos.y > 1.02f) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}

		// Normalised position times holder size gives the inset: x 0.25 on an 800-wide holder puts
		// the marker 200 from the left, with zero size.
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, worldIndPos.x * holderTfm.rect.width, 0f);
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, worldIndPos.y * holderTfm.rect.height, 0f);
	}
}
