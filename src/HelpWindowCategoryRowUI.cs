/*
 * A pooled toggle row for one help category: Init links the row to a toggle group and a category,
 * and switching the toggle on raises onToggle with that category.
 */
using System;
using MiroRix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HelpWindowCategoryRowUI : AssetPoolItem
{
    public Toggle mainTgl;
    public TextMeshProUGUI mainLbl;

    public event Action<HelpWindow.Category> onToggle;

    HelpWindow.Category category;

    void Awake()
    {
        // The listener is added once in Awake and so stays attached while the row is reused from
        // the pool.
        mainTgl.onValueChanged.AddListener(Toggle);
    }

    public void Init(HelpWindow.Category category, ToggleGroup toggleGrp)
    {
        mainTgl.group = toggleGrp;
        this.category = category;

        mainLbl.text = I2.Loc.LocalizationManager.GetTranslation(ReusableData.FormatString("Help_{0}_Title", (int)this.category));
    }

    public override void Deactivate()
    {
        base.Deactivate();

        // Dropping all subscribers keeps a reused row from calling handlers of a window that has
        // closed.
        onToggle = null;
    }

    public void Toggle(bool isOn)
    {
        // In a toggle group, a switch fires off on the old toggle and on on the new one; only the
        // on transition raises the event.
        if (!isOn) return;
        onToggle?.Invoke(category);
    }
}
