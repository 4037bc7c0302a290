/*
 * One selectable water content entry in a palette: Init sets its type, toggle state, icon and
 * name, and turning the toggle on reports this item through onSelect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapEditorWaterContentPaletteItemUI : AssetPoolItem 
{
	public Action<MapEditorWaterContentPaletteItemUI> onSelect;

	public Toggle              mainTgl;
	public Image               iconImg;
	public TextMeshProUGUI     nameLbl;

    public WaterContentID waterContentTypeId { get; private set; }

	public void Init(WaterContentID waterContentTypeId, bool isSelected) {
		this.waterContentTypeId = waterContentTypeId;

		mainTgl.isOn = isSelected;

		iconImg.sprite = IconManager.instance.GetSpriteIcon(waterContentTypeId);

		nameLbl.text = waterContentTypeId.ToName();
	}

	/// <summary>
	/// Clears onSelect so a reused pooled item does not call an earlier listener.
	/// </summary>
	public override void Deactivate() {
		onSelect = null;
		
		base.Deactivate();
	}

	public void OnToggle(bool isOn) {
		if (isOn) {
			onSelect?.Invoke(this);
		}
	}
}
