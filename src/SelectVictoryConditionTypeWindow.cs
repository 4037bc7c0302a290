using System;
using System.Collections.Generic;
using MiroRix.UI;

/// <summary>
/// Picks the type of a new victory condition from the offered ones; confirming hands the type to
/// the caller and closes.
/// </summary>
public class SelectVictoryConditionTypeWindow : ProjectRomeWindow
{
	public class SelectVictoryConditionTypeWindowParam : WindowParams
	{
		public List<ScenarioVictoryConditionInfo> existingVictoryConditionInfos;
		public List<ScenarioVictoryID> availableVictoryIds;
		public Action<ScenarioVictoryID> confirmFunc;
	}

	SelectVictoryConditionTypeWindowParam param;

	//---------------------------------------------------------------------------------------------------
	protected override System.Collections.IEnumerator ProcessOpen(WindowParams parameters)
	{
		param = (SelectVictoryConditionTypeWindowParam)parameters;
		return base.ProcessOpen(parameters);
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickConfirm(ScenarioVictoryID victoryId)
	{
		CloseSelf();
		param.confirmFunc(victoryId);
	}
}
