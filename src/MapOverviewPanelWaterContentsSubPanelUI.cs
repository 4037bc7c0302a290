/*
 * Map overview sub-panel for water contents: a list of rows, one per allowed kind, each with a
 * toggle, plus markers placed over the map. InitGame fixes which kinds are allowed and seeds their
 * toggle states in indicatorStatusDict. Open builds rows and then markers, and Close clears both.
 * Rows call back through OnIndicatorToggled, which stores the new state and redraws every marker.
 * Markers are taken from the pool on each redraw and moved every frame by Update, while Refresh
 * updates the text of rows and known markers. What gets drawn depends on game mode, on team
 * membership and on which spots and groups the players have seen.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class MapOverviewPanelWaterContentsSubPanelUI : MapOverviewPanelSubPanelUI {
	[Header("Rows")]
	public MapOverviewWaterContentRowUI unrevealedWaterContentSpotsRowUI;
	public Transform rowHolder;

	[Header("Indicator")]
	public RectTransform indicatorHolderTfm;

	/// <summary>
	/// Rows and markers currently drawn, walked by Update and Refresh.
	/// </summary>
	List<MapOverviewWaterContentRowUI> fishingRows = new List<MapOverviewWaterContentRowUI>();
	List<MapOverviewWaterContentIndicatorUI> fishingIndicators = new List<MapOverviewWaterContentIndicatorUI>();
	List<MapOverviewUnknownWaterContentIndicatorUI> unknownFishingSpotIndicators = new List<MapOverviewUnknownWaterContentIndicatorUI>();
	/// <summary>
	/// A kind with no entry reads as off, so codex kinds outside the allowed set never draw
	/// markers.
	/// </summary>
	Dictionary<WaterContentID, bool> indicatorStatusDict = new Dictionary<WaterContentID, bool>(WaterContentIDComparer.instance);

	List<WaterContentID> waterContentTypeIds = new List<WaterContentID>();
	/// <summary>
	/// Kinds that get a row; rebuilt in InitGame.
	/// </summary>
	HashSet<WaterContentID> allowedMainWaterContentTypeIdHash = new HashSet<WaterContentID>(WaterContentIDComparer.instance);
	/// <summary>
	/// These deep-sea kinds become allowed only when the fishing station building is available.
	/// </summary>
	HashSet<WaterContentID> fishingStationMainWaterContentTypeIdHash = new HashSet<WaterContentID>(WaterContentIDComparer.instance) {
		WaterContentID.DEEP_SEA_ROCK_FISH, WaterContentID.DEEP_SEA_LOBSTER
	};
	HashSet<WaterContentID> allowedWaterContentGroupTypeIdHash = new HashSet<WaterContentID>(WaterContentIDComparer.instance) {
		WaterContentID.ROCK_FISH, WaterContentID.DEEP_SEA_ROCK_FISH, WaterContentID.DEEP_SEA_LOBSTER
	};
	/// <summary>
	/// Group ids already given an unknown marker during one redraw, so a group with many unseen
	/// spots is marked once.
	/// </summary>
	HashSet<int> drawnGroupIdIndHash = new HashSet<int>();

	public override void InitGame () {
		base.InitGame ();

		// Cleared first so a later InitGame does not keep kinds from an earlier game.
		allowedMainWaterContentTypeIdHash.Clear ();
		allowedMainWaterContentTypeIdHash.Add (WaterContentID.ROCK_FISH);

		Debug.LogFormat ("BuildingID.Fishing_Station.ToInfo().isAvailable: {0}", BuildingID.Fishing_Station.ToInfo().isAvailable);
		if (BuildingID.Fishing_Station.ToInfo().isAvailable) {
			foreach (WaterContentID waterContentType in fishingStationMainWaterContentTypeIdHash) {
				allowedMainWaterContentTypeIdHash.Add (waterContentType);
			}
		}

		// Every state starts on, for _HIDDEN and each allowed kind the codex lists; Add throws on
		// a duplicate key, so codex type ids must be distinct.
		indicatorStatusDict.Clear ();
		indicatorStatusDict.Add (WaterContentID._HIDDEN, true);
		foreach (WaterContentInfo waterContentInfo in Game.instance.codex.GetWaterContents ()) {
			if (allowedMainWaterContentTypeIdHash.Contains (waterContentInfo.typeId)) {
				indicatorStatusDict.Add (waterContentInfo.typeId, true);
			}
		}
	}

	public override void Open () {
		// Rows before markers; both read indicatorStatusDict.
		DrawResourceRows ();
		DrawIndicators ();
		base.Open ();
	}

	public override void Close () {
		ClearRows ();
		ClearIndicators ();
		base.Close ();
	}

	void ClearRows () {
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewWaterContentRowUI> ();
		fishingRows.Clear ();
	}

	void DrawResourceRows () {
		ClearRows ();

		// The unexplored-spots row is a fixed scene object, only used in a player's game.
		if (Game.instance.mode == Game.Mode.CORE) {
			// The row's Init also calls SetActive(true), undoing the hide applied below in other
			// modes.
			unrevealedWaterContentSpotsRowUI.Init(this, WaterContentID._HIDDEN, true);
		} else {
			unrevealedWaterContentSpotsRowUI.gameObject.SetActive (false);
		}

		List<WaterContentInfo> waterContentInfos = Game.instance.codex.GetWaterContents ();

		Debug.LogFormat ("availableWaterContents: {0}", waterContentInfos.PrintList ());
		Debug.LogFormat ("allowedMainWaterContentTypeIdHash: {0}", allowedMainWaterContentTypeIdHash.PrintList ());
		Debug.LogFormat ("allowedWaterContentGroupTypeIdHash: {0}", allowedWaterContentGroupTypeIdHash.PrintList ());

		for (int i = 0, count = waterContentInfos.Count; i < count; i++) {
			WaterContentInfo waterContentInfo = waterContentInfos [i];
			if (allowedMainWaterContentTypeIdHash.Contains (waterContentInfo.typeId)) {
				MapOverviewWaterContentRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentRowUI> ();
				bool isIndicatorOn = false;
				// A kind missing from the dictionary leaves isIndicatorOn false, so its toggle
				// starts off.
				indicatorStatusDict.TryGetValue (waterContentInfo.typeId, out isIndicatorOn);
				row.Init (this, waterContentInfo.typeId, isIndicatorOn);
				row.Activate (rowHolder, true);
				fishingRows.Add (row);
			}
		}
	}

	void ClearIndicators () {
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewWaterContentIndicatorUI> ();
		fishingIndicators.Clear ();
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapOverviewUnknownWaterContentIndicatorUI> ();
		unknownFishingSpotIndicators.Clear ();
		drawnGroupIdIndHash.Clear ();
	}

	void DrawIndicators () {
		ClearIndicators ();

		waterContentTypeIds.Clear ();

		if (Game.instance.mode == Game.Mode.CORE) {
			// In a player's game _HIDDEN is checked first, so unexplored markers are added before known
			// ones.
			waterContentTypeIds.Add (WaterContentID._HIDDEN);	
		}

		// Every codex kind is queued, but only those whose entry in indicatorStatusDict is on draw
		// anything; a missing key leaves isOn false.
		foreach (WaterContentInfo waterContentInfo in Game.instance.codex.GetWaterContents()) {
			waterContentTypeIds.Add (waterContentInfo.typeId);
		}

		foreach (WaterContentID waterContentTypeId in waterContentTypeIds) {
			bool isOn;
			indicatorStatusDict.TryGetValue(waterContentTypeId, out isOn);
			if (isOn) {
				// _HIDDEN draws a question marker for each spot or group not yet seen, and it is
				// only queued in CORE mode.
				if (waterContentTypeId == WaterContentID._HIDDEN) {
					foreach (WaterContent waterContent in Game.instance.GetAllWaterContents ()) {
						// In a team a spot counts as seen if any teammate has its uid; groups are
						// not used here, so each unseen spot gets its own marker.
						if (Player.me.team != null) {
							bool contains = false;
							foreach (Player player in Player.me.team.players) {
								// The indexer needs every teammate's dictionary to hold an entry
								// for each spot kind, or it throws.
								if (player.visibleWaterContentUIdDict [waterContent.typeId].Contains(waterContent.uid)) {
									contains = true;
									break;
								}
							}

							if (!contains) {
								MapOverviewUnknownWaterContentIndicatorUI unknownResourceIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownWaterContentIndicatorUI> ();
								unknownResourceIndicatorUI.Init (waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
								unknownResourceIndicatorUI.Activate (indicatorHolderTfm, true);
								unknownFishingSpotIndicators.Add (unknownResourceIndicatorUI);
							}
						} else {
							// Solo: ungrouped spots (groupId -1) are checked by uid, grouped ones
							// by group id.
							if (waterContent.groupId == -1) {
								if (!Player.me.visibleWaterContentUIdDict [waterContent.typeId].Contains(waterContent.uid)) {
									MapOverviewUnknownWaterContentIndicatorUI unknownResourceIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownWaterContentIndicatorUI> ();
									unknownResourceIndicatorUI.Init (waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
									unknownResourceIndicatorUI.Activate (indicatorHolderTfm, true);
									unknownFishingSpotIndicators.Add (unknownResourceIndicatorUI);
								}
							} else {
								// The && only reaches drawnGroupIdIndHash.Add for an unseen group,
								// and Add returns false for a group already marked, so the first
								// unseen member of a group places the group's one marker at its
								// own coordinate.
								if (!Player.me.visibleWaterContentGroupIdDict [waterContent.typeId].Contains (waterContent.groupId) && drawnGroupIdIndHash.Add(waterContent.groupId)) {
									MapOverviewUnknownWaterContentIndicatorUI unknownResourceIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewUnknownWaterContentIndicatorUI> ();
									unknownResourceIndicatorUI.Init (waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
									unknownResourceIndicatorUI.Activate (indicatorHolderTfm, true);
									unknownFishingSpotIndicators.Add (unknownResourceIndicatorUI);
								}
							}
						}
					}
				} else {
					// Known kinds: CORE shows what the players have seen, EDITOR shows everything,
					// and any other mode draws nothing.
					if (Game.instance.mode == Game.Mode.CORE) {
						if (Player.me.team != null) {
							// Union of all teammates' seen uids, so a spot seen by two players is
							// drawn once; a player with no entry for this kind adds nothing.
							HashSet<int> visibleWaterContentUIdHash = new HashSet<int> ();
							foreach (Player player in Player.me.team.players) {
								HashSet<int> visibleWaterContentUIdHashOfTypeId;
								if (player.visibleWaterContentUIdDict.TryGetValue (waterContentTypeId, out visibleWaterContentUIdHashOfTypeId)) {
									foreach (int uid in visibleWaterContentUIdHashOfTypeId) {
										visibleWaterContentUIdHash.Add (uid);
									}
								}
							}

							foreach (int uid in visibleWaterContentUIdHash) {
								WaterContent waterContent = Game.instance.GetEntityByUId<WaterContent> (uid);
								// A uid that no longer resolves to a WaterContent is skipped.
								if (waterContent != null) {
									MapOverviewWaterContentIndicatorUI waterContentIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentIndicatorUI> ();
									waterContentIndicatorUI.Init (waterContent.typeId, null, waterContent, waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
									waterContentIndicatorUI.Activate (indicatorHolderTfm, true);
									fishingIndicators.Add (waterContentIndicatorUI);
								}
							}
						} else {
							// Solo game: seen groups draw one marker at the group centre.
							HashSet<int> visibleWaterContentGroupIdHash;
							if (Player.me.visibleWaterContentGroupIdDict.TryGetValue (waterContentTypeId, out visibleWaterContentGroupIdHash)) {
								foreach (int groupId in visibleWaterContentGroupIdHash) {
									WaterContentGroup waterContentGroup;
									// Ids missing from waterContentGroupDict are skipped.
									if (Game.instance.waterContentGroupDict.TryGetValue (groupId, out waterContentGroup)) {
										MapOverviewWaterContentIndicatorUI waterContentIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentIndicatorUI> ();
										waterContentIndicatorUI.Init (waterContentGroup.waterContentTypeId, waterContentGroup, null, waterContentGroup.GetCentreCoord (), indicatorHolderTfm);
										waterContentIndicatorUI.Activate (indicatorHolderTfm, true);
										fishingIndicators.Add (waterContentIndicatorUI);
									}
								}
							}

							HashSet<int> visibleWaterContentUIdHash;
							if (Player.me.visibleWaterContentUIdDict.TryGetValue (waterContentTypeId, out visibleWaterContentUIdHash)) {
								foreach (int uid in visibleWaterContentUIdHash) {
									WaterContent waterContent = Game.instance.GetEntityByUId<WaterContent> (uid);
									// Grouped spots are left out here because their group already
									// got a marker above.
									if (waterContent != null && waterContent.groupId == -1) {
										MapOverviewWaterContentIndicatorUI waterContentIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentIndicatorUI> ();
										waterContentIndicatorUI.Init (waterContent.typeId, null, waterContent, waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
										waterContentIndicatorUI.Activate (indicatorHolderTfm, true);
										fishingIndicators.Add (waterContentIndicatorUI);
									}
								}
							}
						}

					} else if (Game.instance.mode == Game.Mode.EDITOR) {
						// The map editor shows every group and ungrouped spot regardless of visibility.
						foreach (WaterContentGroup waterContentGroup in Game.instance.waterContentGroups) {
							if (waterContentGroup.waterContentTypeId == waterContentTypeId) {
								MapOverviewWaterContentIndicatorUI waterContentIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentIndicatorUI> ();
								waterContentIndicatorUI.Init (waterContentGroup.waterContentTypeId, waterContentGroup, null, waterContentGroup.GetCentreCoord (), indicatorHolderTfm);
								waterContentIndicatorUI.Activate (indicatorHolderTfm, true);
								fishingIndicators.Add (waterContentIndicatorUI);
							}
						}
						foreach (WaterContent waterContent in Game.instance.GetAllWaterContents ()) {
							if (waterContent.typeId == waterContentTypeId && waterContent.groupId == -1) {
								MapOverviewWaterContentIndicatorUI waterContentIndicatorUI = ResourceSingleton<AssetPoolManager>.Instance.Get<MapOverviewWaterContentIndicatorUI> ();
								waterContentIndicatorUI.Init (waterContent.typeId, null, waterContent, waterContent.occupierData.mainBaseLayer.coord, indicatorHolderTfm);
								waterContentIndicatorUI.Activate (indicatorHolderTfm, true);
								fishingIndicators.Add (waterContentIndicatorUI);
							}
						}
					}
				}
			}
		}
	}

	public void OnIndicatorToggled (WaterContentID waterContentTypeId, bool isOn) {
		// The indexer adds the key if it is missing; then every marker is redrawn, not just those
		// of this kind.
		indicatorStatusDict [waterContentTypeId] = isOn;
		DrawIndicators ();
	}

	public void OnToggleAllIndicators () {
		
		// Any off state makes this action switch everything on; only when every state is on, or
		// the dictionary is empty, does it switch all off. Example: {_HIDDEN on, ROCK_FISH off}
		// turns both on.
		bool allAreOn = true;
		foreach (KeyValuePair<WaterContentID, bool> data in indicatorStatusDict) {
			if (!data.Value) {
				allAreOn = false;
				break;
			}
		}

		bool indicatorsShouldBeOn = !allAreOn;
		foreach (MapOverviewWaterContentRowUI row in fishingRows) {
			// Assigning isOn raises the toggle's change event only when the value differs; each
			// such change goes through the row to OnIndicatorToggled, which stores the state and
			// redraws, before the final DrawIndicators.
			row.indicatorTgl.isOn = indicatorsShouldBeOn;
		}
		// Outside CORE this row is inactive, so its handler skips the panel and the _HIDDEN state
		// stays as it was.
		unrevealedWaterContentSpotsRowUI.indicatorTgl.isOn = indicatorsShouldBeOn;
		DrawIndicators ();
	}

	void Update () {
		// Each frame every marker re-projects its map coordinate to follow the camera.
		int i = fishingIndicators.Count;
		while (i-- > 0) {
			fishingIndicators [i].CustomUpdate ();
		}

		i = unknownFishingSpotIndicators.Count;
		while (i-- > 0) {
			unknownFishingSpotIndicators [i].CustomUpdate ();
		}
	}

	public override void Refresh () {
		// Unknown markers have no Refresh; only rows, the fixed unexplored row and known markers
		// update their text.
		int i = fishingRows.Count;
		while (i-- > 0) {
			fishingRows [i].Refresh ();
		}

		unrevealedWaterContentSpotsRowUI.Refresh();

		i = fishingIndicators.Count;
		while (i-- > 0) {
			fishingIndicators [i].Refresh ();
		}
	}

	public void ChangeResourceCat (bool isOn) {
	}
}
