using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that shows how much monuments are boosted.
/// </summary>
public class FrontierMonumentBoostMultiplierRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    public void Init(Color col, float multiplier) {
        mainTxt.text = ReusableData.FormatString(I2.Loc.LocalizationManager.GetTranslation("GameSetting_MonumentBoostMultiplier"), multiplier);
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
