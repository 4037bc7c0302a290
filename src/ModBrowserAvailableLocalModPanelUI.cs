/*
 * Fills a read-only card for a local mod entry: Init stores the entry and copies its thumbnail,
 * title, description and last-updated time into the card's image and text fields.
 */
using MiroRix.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModBrowserAvailableLocalModPanelUI : MonoBehaviour
{
    public Button workshopBtn;
    public RawImage mainImg;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dateModifiedText;
    public TextMeshProUGUI dateCreatedText;
    public TextMeshProUGUI scenarioVotesText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI visibilityText;
    public TextMeshProUGUI progressText;
    public Image progressBarFill;
    public ModEntry modEntry;

    int localVisibility;

    bool isConfirmingUnpublish;

    public void Init(ModEntry modEntry)
    {
        this.modEntry = modEntry;

        mainImg.texture = modEntry.thumbnail;

        nameText.text = modEntry.metaData.title;

        descriptionText.text = modEntry.metaData.description;

        // The date and time are joined with a space, in the current culture's short-date and
        // long-time formats.
        dateModifiedText.text = modEntry.lastUpdatedDateTime.ToShortDateString() + " " + modEntry.lastUpdatedDateTime.ToLongTimeString();
    }



}
