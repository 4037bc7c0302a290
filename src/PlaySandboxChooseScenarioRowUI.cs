/*
 * Shows a scenario's title and, on click, raises onSelectCoreScenario with the scenario id read
 * from the ScenarioGame given to Init, so Init must run first. Deactivate clears subscribers
 * before the base step, so a pooled row keeps no old handler.
 */
using System;
using TMPro;

/// <summary>
/// A row naming a core scenario; clicking it chooses the scenario.
/// </summary>
public class PlaySandboxChooseScenarioRowUI : AssetPoolItem
{
	public event Action<ScenarioID> onSelectCoreScenario;
	public TextMeshProUGUI titleLbl;

	ScenarioGame scenarioGame;

	//---------------------------------------------------------------------------------------------------
	public void Init(ScenarioGame scenarioGame)
	{
		this.scenarioGame = scenarioGame;
		titleLbl.text = scenarioGame.title;
	}

	//---------------------------------------------------------------------------------------------------
	public void Click()
	{
		onSelectCoreScenario?.Invoke(scenarioGame.scenarioData.scenarioId);
	}

	//---------------------------------------------------------------------------------------------------
	public override void Deactivate()
	{
		onSelectCoreScenario = null;
		base.Deactivate();
	}
}
