/*
 * A row for one local mod in the mod browser. Init stores the entry and sets the toggle silently,
 * then Refresh draws the title, version, thumbnail and published state. While active, the row
 * listens to the workshop publish and unpublish events and redraws on either one. Deactivate
 * unsubscribes, drops the selection listeners and turns the toggle off before pooling.
 */
using System;
using MiroRix.UI;
using I2.Loc;
using TMPro;
using Newtonsoft.Json;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public class ModBrowserLocalRowUI : AssetPoolItem
{
	public Toggle toggle;
	public RawImage mainIconImg;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI modifiedTimeLbl;
	public TextMeshProUGUI creatorLbl;
	public GameObject publishedGameObject;
	public Image publishedGrpNoChangesIconImg;
	public Image publishedGrpChangesIconImg;
	public GameObject unpublishedGameObject;
	public GameObject modRatingGrp;
	public Image[] ratingFills;

	public event Action<ModBrowserLocalRowUI> onSelect;

	public ModEntry modEntry { get; private set; }

	public void Init(ModEntry modEntry, bool isSelected)
	{
		this.modEntry = modEntry;
		// Sets the state without invoking the Toggle's onValueChanged listeners, so the initial
		// selection raises nothing.
		toggle.SetIsOnWithoutNotify(isSelected);
		
		Refresh();
	}

	public void Refresh()
	{
		if (modEntry.metaData == null)
		{
			titleLbl.text = $"[{LocalizationManager.GetTranslation("ModErrorLoadingMeta")}]";
			creatorLbl.text = $"";
		}
		else
		{
			titleLbl.text = modEntry.metaData.title;
			creatorLbl.text = modEntry.metaData.version;
		}

		// Unity object truth testing treats a missing or destroyed texture as false, which falls
		// back to the default thumbnail.
		mainIconImg.texture = modEntry.thumbnail ? modEntry.thumbnail : ResourceSingleton<GlobalAssetManager>.Instance.defaultModThumbnail;
		publishedGameObject.SetActive(modEntry.IsPublished());
		// A published mod shows exactly one of the two icons, depending on unpublished changes; an
		// unpublished mod shows neither.
		publishedGrpNoChangesIconImg.gameObject.SetActive(modEntry.IsPublished() && !modEntry.HasUnpublishedChanges());
		publishedGrpChangesIconImg.gameObject.SetActive(modEntry.IsPublished() && modEntry.HasUnpublishedChanges());
		unpublishedGameObject.SetActive(!modEntry.IsPublished());

		modRatingGrp.SetActive(false);
		var rating = 0;
		for (var i = 0; i < 5; i++)
		{
			ratingFills[i].gameObject.SetActive(i < rating);
		}
	}

	public override void Activate()
	{
		base.Activate();
		// These subscriptions are to static events and are removed in Deactivate. Without that,
		// the events would keep the pooled row referenced.
		WorkshopManager.onModPublishComplete += WorkshopManagerOnonModPublishComplete;
		WorkshopManager.onModUnpublishComplete += WorkshopManagerOnonModUnpublishComplete;
	}

	private void WorkshopManagerOnonModPublishComplete(ModEntry arg1, ulong arg2, EResult arg3, bool arg4)
	{
		Refresh();
	}

	private void WorkshopManagerOnonModUnpublishComplete(ModEntry arg1, ulong arg2, EResult arg3)
	{
		Refresh();
	}

	public override void Deactivate()
	{
		onSelect = null;
		WorkshopManager.onModPublishComplete -= WorkshopManagerOnonModPublishComplete;
		WorkshopManager.onModUnpublishComplete -= WorkshopManagerOnonModUnpublishComplete;
		toggle.isOn = false;
		base.Deactivate();
	}

	public void Unselect()
	{
		toggle.isOn = false;
	}

	public void ClickToggle(bool isOn)
	{
		// Only switching the toggle on counts as a selection; switching it off reports nothing.
		if (!isOn)
		{
			return;
		}
		
		onSelect?.Invoke(this);
	}
}
