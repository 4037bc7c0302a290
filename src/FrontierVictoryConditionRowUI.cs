/*
 * Pooled row that shows a scenario victory condition's description, with its text and icon tinted
 * in the given colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FrontierVictoryConditionRowUI : AssetPoolItem {
    public Image iconImg;
    public TextMeshProUGUI nameText;

    public void Init(ScenarioVictoryConditionInfo victoryConditionInfo, Color col) {
        nameText.text = victoryConditionInfo.GetDescription(false);
        nameText.color = col;
        iconImg.color = col;
    }
}
