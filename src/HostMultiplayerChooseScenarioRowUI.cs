/*
 * A scenario picker row that is filled in one of three ways: a built-in scenario id with a
 * filename, a scenario file, or a Steam Workshop item. Each Init overload sets the title and
 * player-count labels from its own source. On click, DoClick raises the event for whichever source
 * is set, checking the file first, then the id, then the workshop item. Deactivate clears the
 * listeners, file, filename and id so the pooled row can take another source.
 */
using System;
using Steamworks;
using MiroRix.UI;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HostMultiplayerChooseScenarioRowUI : AssetPoolItem
{
	public event Action<ScenarioID> onSelect;
	public event Action<ScenarioFile> onSelectFile;
	public event Action<SteamUGCDetails_t, string> onSelectWorkshopItem;
	[HideInInspector]
	public ScenarioID scenarioId = ScenarioID._NO_SCENARIO;
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI playerCountLbl;

	public string scenarioFilename { get; private set; }
	public ScenarioFile scenarioFile { get; private set; }
	public SteamUGCDetails_t details { get; private set; }

	public void Init(ScenarioID scenarioId, string scenarioFilename)
	{
		this.scenarioId = scenarioId;
		this.scenarioFilename = scenarioFilename;

		var scenarioGame = ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(scenarioId);

		// An unknown core scenario shows its id and filename as an unlocalised title, with a dash
		// for the count.
		if (scenarioGame == null)
		{
			titleLbl.text = $"Scenario not found: {scenarioId} [{scenarioFilename}]";
			playerCountLbl.text = "-";
			return;
		}

		// Core multiplayer scenarios show just their name. Other scenarios get the localised
		// mission word and the scenario's number in front.
		if (ResourceSingleton<ScenarioManager>.Instance.IsCoreMultiplayerScenario(scenarioId))
		{
			titleLbl.text = $"{scenarioId.GetName()}";
		}
		else
		{
			titleLbl.text = $"{LocalizationManager.GetTranslation("Mission")} {ResourceSingleton<ScenarioManager>.Instance.GetScenarioIdNumber(scenarioId)} - {scenarioId.GetName()}";
		}
		
		UpdatePlayerCount(scenarioGame.scenarioData);
	}

	public void Init(ScenarioFile scenarioFile)
	{
		this.scenarioFile = scenarioFile;

		var scenarioGame = ResourceSingleton<ScenarioManager>.Instance.LoadScenarioGame(scenarioFile);

		// The scenario's own title is followed by the filename without its extension; a file named
		// a.scn adds (a).
		titleLbl.text = $"{scenarioGame.title} ({System.IO.Path.GetFileNameWithoutExtension(scenarioFile.filename)})";

		UpdatePlayerCount(scenarioGame.scenarioData);
	}

	public void Init(SteamUGCDetails_t details)
	{
		this.details = details;

		ScenarioGameMetadata metadata = null;
		// The workshop item may not be on disk yet; scenarioFilename then stays null.
		var scenarioFile = ResourceSingleton<ScenarioManager>.Instance.GetWorkshopScenarioFile(details.m_nPublishedFileId.m_PublishedFileId);
		if (scenarioFile != null)
		{
			scenarioFilename = scenarioFile.filename;
		}

		Debug.LogFormat("scenarioFilename: {0}", scenarioFilename);

		// Metadata is decoded only when the workshop manager returns a non-empty string. Otherwise
		// the count shows a question mark.
		if (ResourceSingleton<WorkshopManager>.Instance.TryGetMetadata(details.m_nPublishedFileId.m_PublishedFileId, out var metadataStr) && !string.IsNullOrEmpty(metadataStr))
		{
			metadata = new ScenarioGameMetadata();
			metadata.DecodeFromStr(metadataStr);
		}

		titleLbl.text = details.m_rgchTitle;

		if (metadata == null)
		{
			playerCountLbl.text = "? players";
			return;
		}

		playerCountLbl.text = $"{metadata.playerCount} players";
	}
	
	private void UpdatePlayerCount(ScenarioData scenarioData)
	{
		// One team uses the solo template with that team's size. Several teams are joined by the
		// localised versus word, so teams of 2 and 3 give 2P vs 3P inside the team template. With
		// no teams, the scenario's player list is counted instead.
		if (scenarioData.teams.Count > 0)
		{
			if (scenarioData.teams.Count == 1)
			{
				playerCountLbl.text = string
					.Format(LocalizationManager.GetTranslation("Multiplayer_TeamPlayerDescSolo"),
						scenarioData.teams[0].players.Count);
			}
			else
			{
				var s = new System.Text.StringBuilder();

				for (var i = 0; i < scenarioData.teams.Count; i++)
				{
					// The builder is empty only before the first team, so the separator goes
					// between teams and never in front.
					if (s.Length > 0)
					{
						s.AppendFormat(" {0} ", LocalizationManager.GetTranslation("Multiplayer_TeamPlayerDescVs"));
					}

					s.AppendFormat("{0}P", scenarioData.teams[i].players.Count.ToString());
				}
					
				playerCountLbl.text = string.Format(
					LocalizationManager.GetTranslation("Multiplayer_TeamPlayerDesc"),
					s);
			}
		}
		else
		{
			playerCountLbl.text = string.Format(LocalizationManager.GetTranslation("Multiplayer_PlayerDesc"), scenarioData.players.Count.ToString());
		}
	}

	/// <summary>
	/// details is not reset here, so DoClick depends on scenarioFile and scenarioId being cleared to
	/// fall through to the workshop event.
	/// </summary>
	public override void Deactivate()
	{
		onSelect = null;
		onSelectFile = null;
		onSelectWorkshopItem = null;
		scenarioFile = null;
		scenarioFilename = null;
		scenarioId = ScenarioID._NO_SCENARIO;
		base.Deactivate();
	}

	private void DoClick()
	{
		if (scenarioFile != null)
		{
			onSelectFile?.Invoke(scenarioFile);
			return;
		}
		
		if (scenarioId != ScenarioID._NO_SCENARIO)
		{
			onSelect?.Invoke(scenarioId);
			return;
		}

		onSelectWorkshopItem?.Invoke(details, scenarioFilename);
	}


	public void Click()
	{
		DoClick();
	}
}
