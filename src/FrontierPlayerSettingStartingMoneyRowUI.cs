using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that shows the cash each player starts with.
/// </summary>
public class FrontierPlayerSettingStartingMoneyRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    public void Init(float startingMoney, Color col) {
        mainTxt.text = ReusableData.FormatString(I2.Loc.LocalizationManager.GetTranslation("GameSetting_StartingMoney"), startingMoney.ToCashMoneyDisplay());
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
