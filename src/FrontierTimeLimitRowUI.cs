/*
 * Pooled row that shows a scenario time limit, given as a tick count and formatted as rounded
 * wording, with its text and icon tinted in one colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FrontierTimeLimitRowUI : AssetPoolItem {
    public Image iconImg;
    public TextMeshProUGUI nameText;

    public void Init(int tickLimit, Color col) {
        nameText.text = ReusableData.FormatString(I2.Loc.LocalizationManager.GetTranslation("ScenTimeLimit"), tickLimit.FormatGameTimeRoundedWordy());
        nameText.color = col;
        iconImg.color = col;
    }
}
