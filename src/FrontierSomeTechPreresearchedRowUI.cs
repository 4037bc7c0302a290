using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that indicates some techs are researched from the start.
/// </summary>
public class FrontierSomeTechPreresearchedRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    public void Init(Color col) {
        mainTxt.text = I2.Loc.LocalizationManager.GetTranslation("GameSetting_SomeTechPreresearched");
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
