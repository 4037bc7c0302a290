/*
 * Shows one natural-resource marker on the map overview. Init stores the resource type, a deposit
 * group or an infinite mountain mine, the floor coordinate and the holder rect, then sets the icon
 * and calls Refresh. CustomUpdate repositions the marker like the land-mass marker, but with a
 * small visibility margin. Deactivate drops the group and mine references when the pooled item is
 * returned.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapOverviewNaturalResourceIndicatorUI : AssetPoolItem {
	public RectTransform mainRect;
	public Image iconImg;
	public Image circleImg;
	public TextMeshProUGUI amountLbl;
	public Image infinityImg;

	private RectTransform holderTfm;
	private MountainNaturalResourceMine mountainNaturalResourceMine;
	private NaturalResourceGroup naturalResourceGroup;
	private NaturalResourceID naturalResourceTypeId;
	private FloorIntVector2 coord;

	public void Init(NaturalResourceID naturalResourceTypeId, NaturalResourceGroup naturalResourceGroup, MountainNaturalResourceMine mountainNaturalResourceMine, FloorIntVector2 coord, RectTransform holderTfm) {
		this.naturalResourceTypeId = naturalResourceTypeId;
		this.naturalResourceGroup = naturalResourceGroup;
		this.mountainNaturalResourceMine = mountainNaturalResourceMine;
		this.holderTfm = holderTfm;
		this.coord = coord;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(naturalResourceTypeId);

		infinityImg.color = circleImg.color = Color.white;

		Refresh();
    }

	public override void Activate() {
		base.Activate();
	}

	public override void Deactivate() {
		naturalResourceGroup = null;
		mountainNaturalResourceMine = null;
		base.Deactivate();
	}

	public void CustomUpdate() {
		var pos = CameraManager.instance.GetPosForWorldObj(coord);

		// The 0.02 margin keeps markers just past the edge visible: pos.x = -0.01 stays shown,
		// while 1.03 hides the marker.
		if (pos.x < -0.02f || pos.x > 1.02f || pos.y < -0.02f || pos.y > 1.02f) {
			gameObject.SetActive(false);
		}
		else {
			gameObject.SetActive(true);
		}

		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, (pos.x * holderTfm.rect.width), 0f);
		mainRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, (pos.y * holderTfm.rect.height), 0f);
	}

	/// <summary>
	/// Checks run in a fixed order. A _HIDDEN type shows "?" even when a group is set; a group
	/// shows its number; a mine shows only the infinity image. With neither group nor mine set, the
	/// labels keep their previous state.
	/// </summary>
	public void Refresh() {
		if(naturalResourceTypeId == NaturalResourceID._HIDDEN) {
			infinityImg.gameObject.SetActive(false);
			amountLbl.gameObject.SetActive(true);
			amountLbl.text = "?";
		}
		else if (naturalResourceGroup != null) {
			amountLbl.gameObject.SetActive(true);
			infinityImg.gameObject.SetActive(false);

			// CORE mode shows the amount visible to the local player, and EDITOR mode shows the
			// group's full total. In any other mode the label text is left unchanged.
			if (Game.instance.mode == Game.Mode.CORE) {
				amountLbl.text = naturalResourceGroup.GetVisibleAmount(Player.me).ToString();
            }
            else if(Game.instance.mode == Game.Mode.EDITOR) {
                amountLbl.text = naturalResourceGroup.GetTotalAmount().ToString();
            }
				
		}
		else if(mountainNaturalResourceMine != null) {
			amountLbl.gameObject.SetActive(false);
			infinityImg.gameObject.SetActive(true);
		}
	}
}
