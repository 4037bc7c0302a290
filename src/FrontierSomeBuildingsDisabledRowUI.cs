using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that indicates some buildings are disabled.
/// </summary>
public class FrontierSomeBuildingsDisabledRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    public void Init(Color col) {
        mainTxt.text = I2.Loc.LocalizationManager.GetTranslation("GameSetting_SomeBuildingsDisabled");
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
