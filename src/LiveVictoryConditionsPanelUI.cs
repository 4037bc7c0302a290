/*
 * Shows a live list of the game's victory conditions, one pooled row per condition, and lets the
 * player collapse or expand the list. Rows are taken from AssetPoolManager in DrawRows and kept in
 * five lists, one per row type, so ClearRows can hand each row back to the pool before a redraw.
 * InitGame draws the rows, hides the time-limit group, restores the saved open or closed state and
 * leaves the panel active only when the game is not offline. SetOpen switches between the open and
 * closed groups and saves the choice to PlayerPrefs, which InitGame reads back in a later game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class LiveVictoryConditionsPanelUI : BaseMonoBehaviour
{

	#region State

    /// <summary>
    /// PlayerPrefs key for the open or closed choice, stored as 1 for open and 0 for closed.
    /// </summary>
    private string PP_ISOPEN = "LiveVictoryConditionsPanelUI PP_ISOPEN";

		public GameObject openGrp;
		public GameObject closedGrp;

		public Transform victoryConditionGroupRowHolderTfm;
		public GameObject timeLimitGrp;
		public TextMeshProUGUI mainLbl;
		public GameObject progressGrp;
		public Image widthBar;
		public GameObject completeGrp;

		/// <summary>
		/// Each of these lists holds the rows of one type that DrawRows took from the pool.
		/// ClearRows needs them to return those rows, since the pool has no other record here of
		/// which rows the panel holds.
		/// </summary>
		private List<GameScenarioVictoryCashMoneyBalanceRowUI> cashMoneyBalanceRowUIs = new List<GameScenarioVictoryCashMoneyBalanceRowUI>();
		private List<GameScenarioVictoryConstructBuildingsRowUI> constructBuildingsRowUIs = new List<GameScenarioVictoryConstructBuildingsRowUI>();
		private List<GameScenarioVictoryDominationRowUI> dominationRowUIs = new List<GameScenarioVictoryDominationRowUI>();
		private List<GameScenarioVictoryMostCashMoneyRowUI> mostCashMoneyRowUIs = new List<GameScenarioVictoryMostCashMoneyRowUI>();
		private List<GameScenarioVictoryMostVictoryPointsRowUI> mostVictoryPointsRowUIs = new List<GameScenarioVictoryMostVictoryPointsRowUI>();

		#endregion

		#region Init

		public void InitGame() 
		{
			DrawRows();

			timeLimitGrp.SetActive(false);

			// The default of 1 opens the panel when nothing is saved yet; after ClickClose stores
			// 0, the next InitGame starts it closed.
			SetOpen(PlayerPrefs.GetInt(PP_ISOPEN, 1)==1);

			// The panel only stays visible in networked play (hosting or joined); offline hides it
			// here.
			gameObject.SetActive(Game.instance.networkMode!=Game.NetworkMode.Offline);
		}

		public void UnInitGame() 
		{

		}

		private void Open()
		{
			DrawRows();
		}

		private void Close()
		{

		}

		#endregion

		#region UI

			private void ClearRows()
			{
				int count = cashMoneyBalanceRowUIs.Count;
				// Each row goes back to the pool with ResetItem, and the list is emptied in one
				// step after the loop, so nothing is removed from the list while it is being
				// walked.
				for( int i = count - 1; i >= 0; i-- ) {
					GameScenarioVictoryCashMoneyBalanceRowUI rowUI = cashMoneyBalanceRowUIs[i];

					ResourceSingleton<AssetPoolManager>.Instance.ResetItem<GameScenarioVictoryCashMoneyBalanceRowUI>(rowUI);
				}
				cashMoneyBalanceRowUIs.Clear();

				count = constructBuildingsRowUIs.Count;
				for( int i = count - 1; i >= 0; i-- ) {
					GameScenarioVictoryConstructBuildingsRowUI rowUI = constructBuildingsRowUIs[i];

					ResourceSingleton<AssetPoolManager>.Instance.ResetItem<GameScenarioVictoryConstructBuildingsRowUI>(rowUI);
				}
				constructBuildingsRowUIs.Clear();

				count = dominationRowUIs.Count;
				for( int i = count - 1; i >= 0; i-- ) {
					GameScenarioVictoryDominationRowUI rowUI = dominationRowUIs[i];

					ResourceSingleton<AssetPoolManager>.Instance.ResetItem<GameScenarioVictoryDominationRowUI>(rowUI);
				}
				dominationRowUIs.Clear();

				count = mostCashMoneyRowUIs.Count;
				for( int i = count - 1; i >= 0; i-- ) {
					GameScenarioVictoryMostCashMoneyRowUI rowUI = mostCashMoneyRowUIs[i];

					ResourceSingleton<AssetPoolManager>.Instance.ResetItem<GameScenarioVictoryMostCashMoneyRowUI>(rowUI);
				}
				mostCashMoneyRowUIs.Clear();

				count = mostVictoryPointsRowUIs.Count;
				for( int i = count - 1; i >= 0; i-- ) {
					GameScenarioVictoryMostVictoryPointsRowUI rowUI = mostVictoryPointsRowUIs[i];

					ResourceSingleton<AssetPoolManager>.Instance.ResetItem<GameScenarioVictoryMostVictoryPointsRowUI>(rowUI);
				}
				mostVictoryPointsRowUIs.Clear();
			}

			//Controls
			public void DrawRows()
			{
				// Clearing first makes each call replace the shown rows rather than add to them,
				// so InitGame and Open can both draw.
				ClearRows();

				// With no groups the panel is left empty after the clear.
				if( Game.instance.victoryData.victoryConditionGroups != null ) {
					foreach( ScenarioVictoryConditionGroup victoryConditionGroup in Game.instance.victoryData.victoryConditionGroups ) {
						// Every condition of every group becomes one row, in order, and all rows
						// are activated under the same holder transform.
						foreach( ScenarioVictoryConditionInfo victoryConditionInfo in victoryConditionGroup.victoryConditionInfos ) {
							// A type id not listed here gets no row.
							switch( victoryConditionInfo.typeId ) {
							case ScenarioVictoryID.Domination:
								GameScenarioVictoryDominationRowUI dominationRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryDominationRowUI>();
								// The info is cast to the subclass that matches its type id; a
								// mismatched class yields null.
								dominationRowUI.Init(victoryConditionInfo as ScenarioVictoryDominationInfo);
								dominationRowUI.Activate(victoryConditionGroupRowHolderTfm);
								dominationRowUIs.Add(dominationRowUI);
								break;
							case ScenarioVictoryID.Cash_Money_Balance:
								GameScenarioVictoryCashMoneyBalanceRowUI cashMoneyBalanceRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryCashMoneyBalanceRowUI>();
								cashMoneyBalanceRowUI.Init(victoryConditionInfo as ScenarioVictoryCashMoneyBalanceInfo);
								cashMoneyBalanceRowUI.Activate(victoryConditionGroupRowHolderTfm);
								cashMoneyBalanceRowUIs.Add(cashMoneyBalanceRowUI);
								break;
							case ScenarioVictoryID.Construct_Building:
								GameScenarioVictoryConstructBuildingsRowUI constructBuildingsRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryConstructBuildingsRowUI>();
								constructBuildingsRowUI.Init(victoryConditionInfo as ScenarioVictoryConstructBuildingsInfo);
								constructBuildingsRowUI.Activate(victoryConditionGroupRowHolderTfm);
								constructBuildingsRowUIs.Add(constructBuildingsRowUI);
								break;
							case ScenarioVictoryID.Most_Cash_Money:
								GameScenarioVictoryMostCashMoneyRowUI mostCashMoneyRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostCashMoneyRowUI>();
								mostCashMoneyRowUI.Init(victoryConditionInfo as ScenarioVictoryMostCashMoneyInfo, false);
								mostCashMoneyRowUI.Activate(victoryConditionGroupRowHolderTfm);
								mostCashMoneyRowUIs.Add(mostCashMoneyRowUI);
								break;
							case ScenarioVictoryID.Most_Victory_Points:
								GameScenarioVictoryMostVictoryPointsRowUI mostVictoryPointsRowUI = ResourceSingleton<AssetPoolManager>.Instance.Get<GameScenarioVictoryMostVictoryPointsRowUI>();
								mostVictoryPointsRowUI.Init(victoryConditionInfo as ScenarioVictoryMostVictoryPointsInfo, false);
								mostVictoryPointsRowUI.Activate(victoryConditionGroupRowHolderTfm);
								mostVictoryPointsRowUIs.Add(mostVictoryPointsRowUI);
								break;
							}
						}
					}
				}
			}

			private void SetOpen(bool isOpen)
			{
				openGrp.SetActive(isOpen);
				closedGrp.SetActive(!isOpen);
				// Saving on every change, not only on close, keeps the stored state in step with
				// what is on screen.
				PlayerPrefs.SetInt(PP_ISOPEN, isOpen ? 1 : 0);
			}
			public void ClickClose()
			{
				SetOpen(false);
			}
			public void ClickOpen()
			{
				SetOpen(true);
			}
		#endregion

}
