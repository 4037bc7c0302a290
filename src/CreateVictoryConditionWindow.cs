using MiroRix.UI;

public class CreateVictoryConditionWindowParams : WindowParams
{
	/// <summary>
	/// Whether the hosted game has a time limit.
	/// </summary>
	public bool isTimeLimit;
}

/// <summary>
/// Adds a condition to ProjectRomeUser.currentEditingVictoryConditionGroup; its own content is not
/// part of this source.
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
}
