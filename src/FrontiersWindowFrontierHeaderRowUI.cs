/*
 * Fills one frontier header row from a server frontier record. Init marks the frontier active or
 * ended, then sets the header groups, tints, countdown, title, rule rows, extra-info rows,
 * random-map labels, and the player's best result and rank. Rule rows are pooled items placed in
 * one shared holder and tracked in three lists, so Deactivate can hand them back to the pool
 * before the row itself is recycled. The play, replay and rankings handlers reuse the frontier
 * stored by Init, so Init has to run before any click, and anything not active is drawn in the
 * disabled colour.
 */
using System;
using System.Collections.Generic;
using MiroRix.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FrontiersWindowFrontierHeaderRowUI : AssetPoolItem
{
	public GameObject headerActiveGrp;
	public TextMeshProUGUI timeLeftLbl;
	public GameObject headerEndedGrp;
	public TextMeshProUGUI activeTitleLbl;
	public TextMeshProUGUI endedTitleLbl;
	public TextMeshProUGUI myRankLbl;
	public TextMeshProUGUI bestTimeLbl;
	public TextMeshProUGUI bestTimeValueLbl;
	public List<TextMeshProUGUI> colorisedLbls = new List<TextMeshProUGUI>();
	public List<Image> colorisedImgs = new List<Image>();
	public Color disabledCol;
	/// <summary>
	/// Set by Init and read by every later handler, including the replay alert's deferred action.
	/// </summary>
	private CoreManager.ServerFrontier serverFrontier;

	[Header("Victory Conditions")]
	public Transform victoryConditionRowHolder;
	/// <summary>
	/// These lists own the pooled child rows now on screen. Each Draw method clears its own list
	/// first, so a second Init replaces rows instead of stacking duplicates.
	/// </summary>
	private List<FrontierVictoryConditionRowUI> victoryConditionRowUIs = new List<FrontierVictoryConditionRowUI>();
	private List<FrontierTimeLimitRowUI> timeLimitRowUIs = new List<FrontierTimeLimitRowUI>();
	private List<FrontierVictoryMeasurementRowUI> victoryMeasurementRowUIs = new List<FrontierVictoryMeasurementRowUI>();

	[Header("Extra Info")]
	public FrontierPlayerSettingStartingMoneyRowUI playerSettingStartingMoneyRowUI;
	public FrontierSomeTechPreresearchedRowUI someTechPreresearchedRowUI;
	public FrontierSomeBuildingsDisabledRowUI someBuildingsDisabledRowUI;
	public FrontierTerritoryDisabledRowUI territoryDisabledRowUI;
	public FrontierMonumentBoostMultiplierRowUI monumentBoostMultiplierRowUI;
	public FrontierModRowUI modRowUI;

	[Header("Random Info")]
	public TextMeshProUGUI sizeValueLbl;
	public TextMeshProUGUI biomeValueLbl;
	public TextMeshProUGUI waterValueLbl;
	public TextMeshProUGUI naturalResourcesValueLbl;

	public void Init(CoreManager.ServerFrontier serverFrontier)
	{
		this.serverFrontier = serverFrontier;
		DateTime utcNow = DateTime.UtcNow;

		// Starts as ENDED and switches only when the id reports an active frontier, so exactly one
		// of the two header groups is shown.
		var status = CoreManager.ServerFrontier.Status.ENDED;
		if (serverFrontier.id.IsActiveFrontier())
		{
			status = CoreManager.ServerFrontier.Status.ACTIVE;
		}
		
		headerActiveGrp.SetActive(status == CoreManager.ServerFrontier.Status.ACTIVE);
		headerEndedGrp.SetActive(status == CoreManager.ServerFrontier.Status.ENDED);

		// A tickLimit of zero selects the best-time caption; any other value selects the
		// best-score caption.
		bestTimeLbl.text = LocalizationManager.GetTranslation(serverFrontier.tickLimit == 0 ? "MyBestTime" : "MyBestScore");

		foreach (var lbl in colorisedLbls)
		{
			lbl.color = status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol;
		}

		foreach (var img in colorisedImgs)
		{
			img.color = status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol;
		}

		// For an ended frontier the countdown label is left alone, because its group was hidden
		// above.
		if (status == CoreManager.ServerFrontier.Status.ACTIVE)
		{
			// Uses the utcNow captured at the start of Init, so every check below sees the same
			// instant.
			var timeToEnd = serverFrontier.id.ToFrontierEndDateTime() - utcNow;

			// More than seven days left shows an empty label. Under one minute shows one minute.
			if (timeToEnd.Days <= 7)
			{
				// TimeSpan parts are truncated, so 2 days 20 hours shows 2 days and 1 day 23 hours
				// takes the single-day text. The hour and minute branches run only when Days is 0:
				// for example, 1 hour 40 minutes gives the single-hour text and 45 minutes gives
				// the minutes text with 45.
				if (timeToEnd.Days > 1)
				{
					timeLeftLbl.text = string.Format(LocalizationManager.GetTranslation("DaysRemaining"), timeToEnd.Days);
				}
				else if (timeToEnd.Days == 1)
				{
					timeLeftLbl.text = LocalizationManager.GetTranslation("DayRemaining");
				}
				else if (timeToEnd.Hours > 1)
				{
					timeLeftLbl.text = string.Format(LocalizationManager.GetTranslation("HoursRemaining"), timeToEnd.Hours);
				}
				else if (timeToEnd.Hours == 1)
				{
					timeLeftLbl.text = LocalizationManager.GetTranslation("HourRemaining");
				}
				else if (timeToEnd.Minutes > 1)
				{
					timeLeftLbl.text = string.Format(LocalizationManager.GetTranslation("MinutesRemaining"), timeToEnd.Minutes);
				}
				else if (timeToEnd.Minutes <= 1)
				{
					// Every earlier case is excluded by this point, so this is the fallback. A
					// span already past its end, such as minus three hours (Days 0, Hours -3,
					// Minutes 0), also lands here.
					timeLeftLbl.text = LocalizationManager.GetTranslation("MinuteRemaining");
				}
			}
			else
			{
				timeLeftLbl.text = "";
			}
		}

		// Both headers get the same title, so whichever header is visible reads correctly.
		endedTitleLbl.text = activeTitleLbl.text = serverFrontier.id.ToFrontierTitle();

		// All three draws put their rows into victoryConditionRowHolder and tint them from the
		// status chosen above.
		DrawVictoryConditions(status);
		DrawTimeLimit(status);
		DrawVictoryMeasurements(status);

		// Each extra-info row is hidden first and initialised only when its data is present. This
		// method never shows it again itself, so visibility after Init is up to the row.
		playerSettingStartingMoneyRowUI.gameObject.SetActive(false);
		if (serverFrontier.playerSettings != null && serverFrontier.playerSettings.startingMoney > 0)
		{
			playerSettingStartingMoneyRowUI.Init(
				serverFrontier.playerSettings.startingMoney,
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);
		}

		someTechPreresearchedRowUI.gameObject.SetActive(false);
		if (serverFrontier.techSettings != null && serverFrontier.techSettings.overrideTechs.Count > 0)
		{
			someTechPreresearchedRowUI.Init(
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);
		}

		someBuildingsDisabledRowUI.gameObject.SetActive(false);
		// The scan stops at the first Disabled preset. Overrides that are all non-disabled leave
		// the row hidden.
		if (serverFrontier.buildingSettings != null && serverFrontier.buildingSettings.overrideBuildings.Count > 0)
		{
			foreach (var overrideBuilding in serverFrontier.buildingSettings.overrideBuildings)
			{
				if (overrideBuilding.presetState == BuildingOverrideBuildingInfo.BuildingPresetState.Disabled)
				{
					someBuildingsDisabledRowUI.Init(
						status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);
					break;
				}
			}
		}

		territoryDisabledRowUI.gameObject.SetActive(serverFrontier.isTerritoryDisabled);
		if (serverFrontier.isTerritoryDisabled)
		{
			territoryDisabledRowUI.Init(
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);
		}
		
		// A multiplier of 1 or less counts as no boost, and the same test drives both visibility
		// and Init.
		monumentBoostMultiplierRowUI.gameObject.SetActive(serverFrontier.monumentBoostMultiplier > 1);
		if (serverFrontier.monumentBoostMultiplier > 1)
		{
			monumentBoostMultiplierRowUI.Init(
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol,
				serverFrontier.monumentBoostMultiplier);
		}

		modRowUI.gameObject.SetActive(serverFrontier.modIds != null && serverFrontier.modIds.Length > 0);
		if (serverFrontier.modIds != null && serverFrontier.modIds.Length > 0)
		{
			//only loads first mod; other frontier mods could not be loaded
			modRowUI.Init(
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol,
				ResourceSingleton<ModManager>.Instance.GetMod(serverFrontier.modIds[0], 0, ModManager.MultiplayerMode.None, ""));
		}
		
		// The enum's numeric value picks both the localisation key and the size entry. For
		// example, sizeType 2 reads RandomMap_Size2 and formats it with
		// MapGenerationSettings.sizes[2].
		var sizeType = (int)serverFrontier.settings.sizeType;
		sizeValueLbl.text = string.Format(LocalizationManager.GetTranslation(string.Format("RandomMap_Size{0}", sizeType)), MapGenerationSettings.sizes[sizeType].ToString());
		// Biome, water and natural resources follow the same key pattern but take no format
		// argument.
		biomeValueLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Biome{0}", (int)serverFrontier.settings.biomeType));
		waterValueLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_Water{0}", (int)serverFrontier.settings.waterAmountType));
		naturalResourcesValueLbl.text = LocalizationManager.GetTranslation(string.Format("RandomMap_NaturalResources{0}", (int)serverFrontier.settings.naturalResourceAmountType));


		// True when there is no tick limit, meaning the ranked value is a time rather than a
		// score.
		var isTimeLimitMode = serverFrontier.settings.tickLimit == 0;
		var myScore = ResourceSingleton<HighScoreManager>.Instance.GetMyScore(serverFrontier.id.ToFrontierRankingsId());
		// The locally stored best time takes precedence over the leaderboard entry. Any negative
		// value means nothing is stored.
		var myScoreTime = ProjectRomeUser.me.GetBestFrontierTime(serverFrontier.id.ToFrontierRankingsId());
		if (myScoreTime > -1)
		{
			// In score mode the stored value is int.MaxValue minus the score, and subtracting
			// again recovers it: 2147483547 displays as $100, with a literal dollar sign in front.
			bestTimeValueLbl.text = isTimeLimitMode
				? myScoreTime.FormatGameTimeWordy()
				: $"${int.MaxValue - myScoreTime}";
		}
		else if (myScore != null)
		{
			// The leaderboard score arrives as text; anything that does not parse as an int shows
			// a dash.
			if (int.TryParse(myScore.Score, out var result))
			{
				bestTimeValueLbl.text = isTimeLimitMode 
					? result.FormatGameTimeWordy()
					: $"${int.MaxValue - result}";
			}
			else
			{
				bestTimeValueLbl.text = "-";
			}
		}
		else
		{
			bestTimeValueLbl.text = "-";
		}

		// The rank always comes from the leaderboard entry, even when the best value above came
		// from the local record.
		myRankLbl.text = myScore != null ? $"#{myScore.Rank}" : "-";
	}

	/// <summary>
	/// Hands every pooled child row back to the pool before the base deactivation of this row.
	/// </summary>
	public override void Deactivate()
	{
		ClearVictoryConditions();
		ClearTimeLimit();
		ClearVictoryMeasurements();
		
		base.Deactivate();
	}

	/// <summary>
	/// Resets each tracked row through the pool manager, last first, then empties the list. The
	/// other two Clear methods do the same for their lists.
	/// </summary>
	private void ClearVictoryConditions()
	{
		var i = victoryConditionRowUIs.Count;

		while (i-- > 0)
		{
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem(victoryConditionRowUIs[i]);
		}

		victoryConditionRowUIs.Clear();
	}

	private void DrawVictoryConditions(CoreManager.ServerFrontier.Status status)
	{
		ClearVictoryConditions();

		if(serverFrontier.settings.victoryConditions == null)
		{
			//hack for old save data
			return;
		}

		foreach (var victoryCondition in serverFrontier.settings.victoryConditions)
		{
			var victoryConditionRowUI = ResourceSingleton<AssetPoolManager>.Instance
				.Get<FrontierVictoryConditionRowUI>();

			victoryConditionRowUI.Init(
				victoryCondition,
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);

			// Parents the row under the shared holder that the time-limit and measurement rows
			// also use.
			victoryConditionRowUI.Activate(victoryConditionRowHolder, true);

			victoryConditionRowUIs.Add(victoryConditionRowUI);
		}
	}

	private void ClearTimeLimit()
	{
		var i = timeLimitRowUIs.Count;

		while (i-- > 0)
		{
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem(timeLimitRowUIs[i]);
		}

		timeLimitRowUIs.Clear();
	}

	/// <summary>
	/// Adds at most one row, and only when the frontier has a non-zero tick limit.
	/// </summary>
	private void DrawTimeLimit(CoreManager.ServerFrontier.Status status)
	{
		ClearTimeLimit();

		if (serverFrontier.tickLimit == 0)
		{
			return;
		}

		var timeLimitRowUI = ResourceSingleton<AssetPoolManager>.Instance
			.Get<FrontierTimeLimitRowUI>();

		timeLimitRowUI.Init(
			serverFrontier.tickLimit,
			status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);

		timeLimitRowUI.Activate(victoryConditionRowHolder, true);

		timeLimitRowUIs.Add(timeLimitRowUI);
	}

	private void ClearVictoryMeasurements()
	{
		var i = victoryMeasurementRowUIs.Count;

		while (i-- > 0)
		{
			ResourceSingleton<AssetPoolManager>.Instance.ResetItem(victoryMeasurementRowUIs[i]);
		}

		victoryMeasurementRowUIs.Clear();
	}

	private void DrawVictoryMeasurements(CoreManager.ServerFrontier.Status status)
	{
		ClearVictoryMeasurements();

		if(serverFrontier.settings.victoryMeasurements == null)
		{
			//hack for old save data
			return;			
		}
		
		foreach (var victoryMeasurement in serverFrontier.settings.victoryMeasurements)
		{
			var victoryMeasurementRowUI = ResourceSingleton<AssetPoolManager>.Instance
				.Get<FrontierVictoryMeasurementRowUI>();

			victoryMeasurementRowUI.Init(
				victoryMeasurement,
				status == CoreManager.ServerFrontier.Status.ACTIVE ? Color.white : disabledCol);

			victoryMeasurementRowUI.Activate(victoryConditionRowHolder, true);

			victoryMeasurementRowUIs.Add(victoryMeasurementRowUI);
		}
	}


	private void DoPlay()
	{
		Debug.Log("--ProjectRomeSettings.Instance.bundleVersion:" + ProjectRomeSettings.Instance.bundleVersion.ToString());
		Debug.Log("--serverFrontier.minBundle:" + serverFrontier.minBundle.ToString());
		// When the local bundle version is older than the frontier's minimum, an alert is shown
		// and no game starts.
		if (ProjectRomeSettings.Instance.bundleVersion < serverFrontier.minBundle)
		{
			WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams
			{
				message = LocalizationManager.GetTranslation("FrontierInvalidVersion"),
			});

			return;
		}

		// Starts a random game from the frontier's map settings, id and mod ids.
		CoreManager.instance.PlayRandomGame(serverFrontier.settings, serverFrontier.id, false, serverFrontier.settings.modIds);
		
	}


	private void DoReplay()
	{
		// Nothing starts until the player confirms the alert; the yes action then makes the same
		// launch call as DoPlay.
		WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams
		{
			message = LocalizationManager.GetTranslation("FrontierReplayMessage"),
			yesAction = () => { CoreManager.instance.PlayRandomGame(serverFrontier.settings, serverFrontier.id, false, serverFrontier.settings.modIds); }	
		});

	}


	private void OpenRankings()
	{
		// The scoring mode follows the same tickLimit test as the caption: zero means BEST_TIME,
		// otherwise SCORE.
		WindowManager.instance.OpenWindow<RankingsWindow>(
			new RankingsWindowParams
			{
				frontierId = serverFrontier.id,
				frontierScoreMode = serverFrontier.tickLimit == 0 ? RankingsWindow.FrontierScoreMode.BEST_TIME: RankingsWindow.FrontierScoreMode.SCORE
			});
	}


	public void ClickPlay()
	{
		DoPlay();
	}


	public void ClickReplay()
	{
		DoReplay();
	}


	public void ClickRankings()
	{
		OpenRankings();
	}
}
