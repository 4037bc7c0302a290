/*
 * Shows the editor row for one scenario victory condition, chosen by its type, and goes back to
 * ManageVictoryConditionsWindow when the row is confirmed, closed or right-clicked. ProcessOpen
 * stores the parameters and draws the row. A confirm saves the user's data before going back, and
 * teardown returns pooled rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiroRix.UI;

public class EditVictoryConditionWindowParams : WindowParams
{
    public ScenarioVictoryConditionInfo scenarioVictoryConditionInfo;
}

public class EditVictoryConditionWindow : ProjectRomeWindow
{
    public Transform rowHolderTfm;

    private EditVictoryConditionWindowParams param;
    
    public static ScenarioVictoryConditionInfo scenarioVictoryConditionInfo;

    /// <summary>
    /// Returns both row types to the pool, so a redraw or teardown leaves no row from an earlier
    /// condition.
    /// </summary>
    private void ClearRows()
    {
        AssetPoolManager.Instance.ResetItems<EditVictoryConstructBuildingConditionRowUI>();
        AssetPoolManager.Instance.ResetItems<EditVictoryCashMoneyBalanceConditionRowUI>();
    }
    
    private void DrawRows()
    {
        ClearRows();

        // Only the two listed IDs draw a row, and any other ID leaves the holder empty. Each as
        // cast yields null when the info is not of the matching subclass.
        ScenarioVictoryID victoryID = param.scenarioVictoryConditionInfo.typeId;
        switch( victoryID )
        {
            case ScenarioVictoryID.Construct_Building:
            {
                EditVictoryConstructBuildingConditionRowUI rowUI = AssetPoolManager.Instance.Get<EditVictoryConstructBuildingConditionRowUI>();
                rowUI.Init( ProjectRomeUser.me.currentEditingVictoryConditionGroup.victoryConditionInfos, param.scenarioVictoryConditionInfo as ScenarioVictoryConstructBuildingsInfo );
                rowUI.Activate( rowHolderTfm );
                rowUI.onConfirm += VictoryRowUIOnonConfirm;
            } break;
            case ScenarioVictoryID.Cash_Money_Balance:
            {
                EditVictoryCashMoneyBalanceConditionRowUI rowUI = AssetPoolManager.Instance.Get<EditVictoryCashMoneyBalanceConditionRowUI>();
                rowUI.Init( ProjectRomeUser.me.currentEditingVictoryConditionGroup.victoryConditionInfos, param.scenarioVictoryConditionInfo as ScenarioVictoryCashMoneyBalanceInfo );
                rowUI.Activate( rowHolderTfm );
                rowUI.onConfirm += VictoryRowUIOnonConfirm;
            } break;
        }
    }

    /// <summary>
    /// The confirmed info is not read here; saving the user and going back is all this does.
    /// </summary>
    private void VictoryRowUIOnonConfirm( ScenarioVictoryConditionInfo info )
    {
        ProjectRomeUser.me.Save();
        DoBack();
    }

    public override void FinaliseDestroy()
    {
        ClearRows();
        base.FinaliseDestroy();
    }

    protected override IEnumerator ProcessOpen( WindowParams parameters )
    {
        // A direct cast: opening this window with any other WindowParams type throws
        // InvalidCastException.
        param = (EditVictoryConditionWindowParams)parameters;
        DrawRows();
        return base.ProcessOpen( parameters );
    }
    
    protected override void OnRightClick()
    {
        DoBack();
    }

    private void DoBack()
    {
        WindowManager.instance.OpenWindow<ManageVictoryConditionsWindow>();
    }
    
    public void ClickClose()
    {
        DoBack();
    }

}
