using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that indicates if all territories have been disabled.
/// </summary>
public class FrontierTerritoryDisabledRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    /// <summary>
    /// Uses one colour for both the text and the icon and shows the row, so Init alone is enough to
    /// make it visible.
    /// </summary>
    public void Init(Color col) {
        mainTxt.text = I2.Loc.LocalizationManager.GetTranslation("GameSetting_TerritoryDisabled");
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
