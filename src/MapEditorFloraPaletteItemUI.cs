/*
 * Pooled palette toggle for one flora kind. Init stores the kind's id, sets its icon and name, and
 * sets the toggle's starting state. When the toggle turns on, the item passes itself through
 * onSelect. Deactivate clears that callback before the item returns to the pool.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorFloraPaletteItemUI : AssetPoolItem {
    public Action<MapEditorFloraPaletteItemUI> onSelect;

    public Toggle mainTgl;
    public Image iconImg;
    public TextMeshProUGUI nameLbl;

    public FloraID floraTypeId { get; private set; }

    public void Init(FloraID floraTypeId, bool isSelected) {
        this.floraTypeId = floraTypeId;

        mainTgl.isOn = isSelected;
        iconImg.sprite = IconManager.instance.GetSpriteIcon(floraTypeId);
        nameLbl.text = floraTypeId.ToName();
    }
    public override void Deactivate() {
        onSelect = null;

        base.Deactivate();
    }

    public void OnToggle(bool isOn) {
        if (isOn && onSelect != null) {
            onSelect.Invoke(this);
        }
    }
}
