/*
 * Pooled palette toggle for one colour range. Init stores the range, shows its min and max colours
 * on the two icon halves along with its name, and sets the toggle's starting state. When the
 * toggle turns on, the item passes itself through onSelect. Deactivate clears that callback before
 * the item goes back to the pool, so a reused item starts with no handler.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEditorColourRangePaletteItemUI : AssetPoolItem {
    public Action<MapEditorColourRangePaletteItemUI> onSelect;

    public Toggle mainTgl;
    public Image iconHalf1Img;
    public Image iconHalf2Img;
    public TextMeshProUGUI nameLbl;

    public ColourRange colourRange { get; private set; }

    public void Init(ColourRange colourRange, bool isSelected) {
        this.colourRange = colourRange;

        mainTgl.isOn = isSelected;
        iconHalf1Img.color = colourRange.minCol;
        iconHalf2Img.color = colourRange.maxCol;
        nameLbl.text = Lexicon.GetName(colourRange.id);
    }
    public override void Deactivate() {
        onSelect = null;

        base.Deactivate();
    }

    /// <summary>
    /// Only the switch to on is reported. Turning off, which happens when another toggle in the
    /// group is chosen, does nothing.
    /// </summary>
    public void OnToggle(bool isOn) {
        if (isOn && onSelect != null) {
            onSelect.Invoke(this);
        }
    }
}
