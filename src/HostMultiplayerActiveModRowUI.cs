/*
 * A pooled row that shows a mod's title and a workshop or local marker. The marker comes from the
 * passed original entry type, not from modEntry itself.
 */
using System;
using MiroRix;
using Steamworks;
using TMPro;
using UnityEngine;

public class HostMultiplayerActiveModRowUI : AssetPoolItem
{
    public GameObject workshopGrp;
    public GameObject localGrp;
    public TextMeshProUGUI titleTxt;

    public void Init(ModEntry modEntry, ModEntry.Type origModEntryType)
    {
        // If the type is neither Workshop nor Local, both marker groups stay hidden.
        workshopGrp.SetActive(origModEntryType == ModEntry.Type.Workshop);
        localGrp.SetActive(origModEntryType == ModEntry.Type.Local);

        titleTxt.text = modEntry.metaData.title;
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }
}
