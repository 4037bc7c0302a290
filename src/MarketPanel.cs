/*
 * Market panel with two sections, market and contracts, chosen by toggles. Turning a toggle on
 * calls ChangeSubPanel, which closes the open sub-panel, opens the chosen one and refreshes it.
 * currentSection is kept between openings, so the panel reopens on the last section, starting on
 * contracts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MarketPanel : CorePanelUI {
	public enum Section {
		MARKET,
		CONTRACTS,
	}

	[Header("Toggles")]
	public MarketPanelSectionToggleUI marketTgl;
	public MarketPanelSectionToggleUI contractsTgl;

	[Header("Panels")]
	public MarketPanelMarketUI marketPanelUI;
	public MarketPanelContractsUI contractsPanelUI;

	[Header("Help")]
	public Transform helpHolderTfm;

	Dictionary<Section, MarketPanelSectionToggleUI> toggleDict = new Dictionary<Section, MarketPanelSectionToggleUI> ();

	void Awake () {
		marketTgl.mainTgl.onValueChanged.AddListener (ClickMarketSection);
		contractsTgl.mainTgl.onValueChanged.AddListener (ClickContractsSection);
	}
	public Section currentSection = Section.CONTRACTS;
	MarketPanelSubSectionPanelUI currentSubPanelUI;

	public override void InitGame () {
		// Filled lazily on the first InitGame only.
		if (toggleDict.Count == 0) {
			PopulateToggleDict ();
		}

		// Turning the toggle on fires its listener, which changes section; if it is already on no
		// event fires, so the section is changed directly.
		if (!toggleDict [currentSection].mainTgl.isOn) {
			toggleDict [currentSection].mainTgl.isOn = true;
		} else {
			ChangeSubPanel (currentSection);
		}

		base.InitGame ();
	}

	public override void Activate (float customRefreshDelay = -1f) {
		// The help panel opens on the first visit only, and the visit is recorded.
		if (!ProjectRomeUser.me.hasCheckedMarketPanel) {
			OpenHelp ();
			Player.me.RegisterSeenMarketPanel ();
		}

		// Runs even when the section is unchanged, closing and reopening the same sub-panel.
		ChangeSubPanel (currentSection);
		base.Activate (customRefreshDelay);
	}

	public override void UnInitGame () {
		base.UnInitGame ();
	}

	void PopulateToggleDict () {
		toggleDict [Section.MARKET] = marketTgl;
		toggleDict [Section.CONTRACTS] = contractsTgl;
	}

	public void ForceClickToggle (Section section) {
		toggleDict [section].mainTgl.isOn = true;
	}

	public void ChangeSubPanel (Section subPanelType) {
		if (currentSubPanelUI != null) {
			currentSubPanelUI.Close ();
		}

		currentSection = subPanelType;
		switch (subPanelType) {
		case Section.MARKET:
			currentSubPanelUI = marketPanelUI;
			break;
		case Section.CONTRACTS:
			currentSubPanelUI = contractsPanelUI;
			break;
		}
		currentSubPanelUI.Open ();
		CustomRefresh ();
	}

	protected override void CustomRefresh () {
		base.CustomRefresh ();
		currentSubPanelUI.Refresh ();
	}

	protected override void OpenHelp () {
		GameUI.instance.OpenTopLeftHelpPanel (helpHolderTfm, Lexicon.HelpType.MarketPanel);
	}

	protected override void CloseHelp () {
		GameUI.instance.CloseTopLeftHelpPanel ();
	}

	public void ClickMarketSection (bool isOn) {
		// Off events from the section being left are ignored; only a toggle turning on switches.
		if (isOn) {
			ChangeSubPanel (Section.MARKET);
		}
	}

	public void ClickContractsSection (bool isOn) {
		if (isOn) {
			ChangeSubPanel (Section.CONTRACTS);
		}
	}
}
