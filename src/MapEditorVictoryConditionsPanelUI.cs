/*
 * Lists the scenario's victory conditions for NORMAL difficulty as pooled rows and lets the editor
 * remove or add them. Every change writes to the scenario data first and then redraws the whole
 * list through Draw. Draw also switches between the add-new group and the limit-reached group.
 */
using System;
using System.Collections.Generic;
using MiroRix.UI;
using UnityEngine;
using UnityEngine.Serialization;
using I2.Loc;
using TMPro;

public class MapEditorVictoryConditionsPanelUI : BaseMonoBehaviour 
{
    public Transform rowHolder;
    public GameObject              emptyGrp;
    public GameObject              addNewGrp;
    public GameObject              limitReachedGrp;

    /// <summary>
    /// The victory types offered in the add window.
    /// </summary>
    [NonSerialized] private List<ScenarioVictoryID> availableVictoryTypes = new List<ScenarioVictoryID>() {
        ScenarioVictoryID.Domination,
        ScenarioVictoryID.Construct_Building,
        ScenarioVictoryID.Cash_Money_Balance,
        ScenarioVictoryID.Recover_Crashed_Colony_Ship,
        ScenarioVictoryID.Fulfil_Supply_Task,
    };
    
    [NonSerialized] private List<MapEditorVictoryConditionsPanelRowUI> rows                    = new List<MapEditorVictoryConditionsPanelRowUI>();
    [NonSerialized] private Dictionary<VictoryMedalType, int>          medalBoundaryTicksDict = null;
    /// <summary>
    /// With the limit at 3, two rows show addNewGrp, and three or more show limitReachedGrp
    /// instead.
    /// </summary>
    [NonSerialized] private int                                        victoryConditionLimit  = 3;

    public void Activate(){
        Draw();
        
        gameObject.SetActive(true);
    }
    private void RefreshLimit() {
        addNewGrp.SetActive(rows.Count < victoryConditionLimit);
        limitReachedGrp.SetActive(rows.Count >= victoryConditionLimit);
    }
    private void ClearRows() {
        ResourceSingleton<AssetPoolManager>.Instance.ResetItems<MapEditorVictoryConditionsPanelRowUI>();
        rows.Clear();
    }
    
    /// <summary>
    /// Rows are rebuilt from the data each time rather than patched, and the empty group shows only
    /// when the NORMAL list has no conditions.
    /// </summary>
    private void Draw() {
        ClearRows();

        List<ScenarioVictoryConditionInfo> victoryConditions = Game.instance.editorCurrentScenarioGame.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL);
        
        emptyGrp.SetActive(victoryConditions.Count == 0);
        
        foreach ( ScenarioVictoryConditionInfo victoryCondition in victoryConditions ) {
            MapEditorVictoryConditionsPanelRowUI victoryConditionRow = ResourceSingleton<AssetPoolManager>.Instance.Get<MapEditorVictoryConditionsPanelRowUI>();
            victoryConditionRow.onRemove += VictoryConditionRow_onRemove;
			victoryConditionRow.Init(victoryCondition);
			victoryConditionRow.Activate(rowHolder);
			
			rows.Add(victoryConditionRow);
        }

        RefreshLimit();
    }

    /// <summary>
    /// Raised by a row's remove action; the condition is removed from the NORMAL list and the panel
    /// is redrawn from the data.
    /// </summary>
    private void VictoryConditionRow_onRemove(ScenarioVictoryConditionInfo victoryCond) {
        Game.instance.editorCurrentScenarioGame.scenarioData.RemoveVictoryCondition(ScenarioDifficulty.NORMAL, victoryCond);
        
        Draw();
    }

    public void Close() {
        ClearRows();

        gameObject.SetActive(false);
    }

    public void ClickClose() { Close(); }

	/// <summary>
	/// The window receives the current NORMAL conditions and the offered ids. On confirm, the
	/// chosen id is cast to a byte for SerialiseFactory, the new info is added at NORMAL
	/// difficulty, and the panel redraws.
	/// </summary>
	public void ClickAddCondition() {
		WindowManager.instance.OpenWindow<SelectVictoryConditionTypeWindow>(new SelectVictoryConditionTypeWindow.SelectVictoryConditionTypeWindowParam(){
		    existingVictoryConditionInfos = Game.instance.editorCurrentScenarioGame.scenarioData.GetVictoryConditions(ScenarioDifficulty.NORMAL),
		    availableVictoryIds           = availableVictoryTypes,
		    confirmFunc = victoryConditionId => {

				ScenarioVictoryConditionInfo victoryCondInfo = SerialiseFactory.Create<ScenarioVictoryConditionInfo>((byte)victoryConditionId);

				// Add default gold value
				if ( victoryCondInfo is ScenarioVictoryFulfilMarketContractsInfo fulfilMarketContractInfo ) {
				    fulfilMarketContractInfo.itemStacks.Add(new ItemStack(){ itemTypeId = ItemID.GOLD, quantity = 100 });
				}
					
				Game.instance.editorCurrentScenarioGame.scenarioData.AddVictoryCondition(ScenarioDifficulty.NORMAL, victoryCondInfo);
				Draw();
		    },
		});
	}
}
