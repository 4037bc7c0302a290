using System.Collections;
using MiroRix.UI;

public class SavingScenarioWindowParams : WindowParams
{
	public ScenarioGame.Type scenarioType;
	public string scenarioFilename;
}

/// <summary>
/// Saves the scenario being edited, with the map as the floor now stands, under the file name it
/// is given, then closes, which runs its closeFunc.
/// </summary>
public class SavingScenarioWindow : ProjectRomeWindow
{
	//---------------------------------------------------------------------------------------------------
	protected override IEnumerator ProcessOpen(WindowParams parameters)
	{
		var param = (SavingScenarioWindowParams)parameters;
		ScenarioGame scenarioGame = Game.instance.editorCurrentScenarioGame;
		scenarioGame.type = param.scenarioType;
		scenarioGame.terrainData = ScenarioTerrainData.FromFloor(Game.instance.floorData);
		ResourceSingleton<ScenarioManager>.Instance.SaveUserScenario(scenarioGame, param.scenarioFilename);
		yield return base.ProcessOpen(parameters);
		CloseSelf();
	}
}
