using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row that names the mod the frontier is played with.
/// </summary>
public class FrontierModRowUI : BaseMonoBehaviour {
    public Image mainIconImg;
    public TextMeshProUGUI mainTxt;

    public void Init(Color col, ModEntry modEntry) {
        mainTxt.text = modEntry != null ? modEntry.metaData.title : I2.Loc.LocalizationManager.GetTranslation("UnknownMod");
        mainTxt.color = col;
        mainIconImg.color = col;
        gameObject.SetActive(true);
    }
}
