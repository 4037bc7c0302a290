using MiroRix.UI;

public class CreateVictoryConditionWindowParams : WindowParams
{
	/// <summary>
	/// Whether the hosted game has a time limit.
	/// </summary>
	public bool isTimeLimit;
}

/// <summary>
/// Adds a condition to ProjectRomeUser.currentEditingVictoryConditionGroup; its own content, the
/// kinds offered, is not part of this source.
/// </summary>
public class CreateVictoryConditionWindow : ProjectRomeWindow
{
	public CreateVictoryConditionWindowParams param;

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (CreateVictoryConditionWindowParams)parameters;
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// A new condition of the chosen kind joins the group, is saved, and the list opens again.
	/// </summary>
	public void ClickConfirm(ScenarioVictoryID victoryId)
	{
		ProjectRomeUser.me.currentEditingVictoryConditionGroup.victoryConditionInfos.Add(SerialiseFactory.Create<ScenarioVictoryConditionInfo>((byte)victoryId));
		ProjectRomeUser.me.Save();
		WindowManager.instance.OpenWindow<ManageVictoryConditionsWindow>();
	}
}
