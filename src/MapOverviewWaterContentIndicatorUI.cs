/*
 * Known water content marker, tied either to a group drawn at its centre or to a single spot, and
 * moved each frame like the unknown markers. Init stores the target and sets the icon and colours,
 * then Refresh decides which extras show.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewWaterContentIndicatorUI : AssetPoolItem {
	public RectTransform mainRect;
	public Image iconImg;
	public Image circleImg;
	public TextMeshProUGUI amountLbl;
	public Image infinityImg;

	RectTransform holderTfm;
	WaterContent waterContent;
	WaterContentGroup waterContentGroup;
	WaterContentID waterContentTypeId;
	FloorIntVector2 coord;

	public void Init (WaterContentID waterContentTypeId, WaterContentGroup waterContentGroup, WaterContent waterContent, FloorIntVector2 coord, RectTransform holderTfm) {

		this.waterContentTypeId = waterContentTypeId;
		this.waterContentGroup = waterContentGroup;
		this.waterContent = waterContent;
		this.holderTfm = holderTfm;
		this.coord = coord;

		iconImg.sprite = IconManager.instance.GetSpriteIcon (waterContentTypeId);
		infinityImg.color = circleImg.color = Color.white;

		Refresh ();
	}

	public override void Activate () {
		base.Activate ();
	}

	public override void Deactivate () {
		waterContent = null;
		waterContentGroup = null;
		base.Deactivate ();
	}

	public void CustomUpdate () {
		Vector3 worldIndPos = CameraManager.instance.GetPosForWorldObj(coord);

		// Same 2% margin test as the unknown markers; the position is still updated while hidden.
		if (worldIndPos.x < -.02f || worldIndPos.x > 1.02f || worldIndPos.y < -.02f || worldIndPos.y > 1.02f) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}

		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, worldIndPos.x * holderTfm.rect.width, 0f);
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, worldIndPos.y * holderTfm.rect.height, 0f);
	}

	public void Refresh () {
		// _HIDDEN shows a question mark. A group or a single spot hides both the amount and the
		// infinity icon, and with neither set their visibility is left as it was.
		if (waterContentTypeId == WaterContentID._HIDDEN) {
			infinityImg.gameObject.SetActive (false);
			amountLbl.gameObject.SetActive (true);
			amountLbl.text = "?";
		} else {
			if (waterContentGroup != null) {
				amountLbl.gameObject.SetActive (false);
				infinityImg.gameObject.SetActive (false);
			} else {
				if (waterContent != null) {
					amountLbl.gameObject.SetActive (false);
					infinityImg.gameObject.SetActive (false);
				}
			}
		}
	}
}
