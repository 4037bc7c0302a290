/*
 * Pooled row that shows a scenario victory measurement's description, with its text and icon
 * tinted in the given colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FrontierVictoryMeasurementRowUI : AssetPoolItem {
    public Image iconImg;
    public TextMeshProUGUI nameText;

    public void Init(ScenarioVictoryMeasurementInfo victoryMeasurementInfo, Color col) {
        nameText.text = victoryMeasurementInfo.GetDescription();
        nameText.color = col;
        iconImg.color = col;
    }
}
