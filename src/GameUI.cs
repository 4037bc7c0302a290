/// <summary>
/// Holds the in-game panels, one field each as the scene wires them; they start hidden. The game
/// UI shows while a game runs: InitGame and UnInitGame pass on to every panel as a game starts and
/// ends; a panel still open closes as its game ends.
/// </summary>
public class GameUI : BaseMonoBehaviour
{
	public enum InGameEntityInfoMode
	{
	}

	public static GameUI instance;

	public TutorialDialogueOverlayPanelUI tutorialDialogueOverlayPanelUI;
	public TutorialBlackoutDialogueOverlayUI tutorialBlackoutDialogueOverlayUI;
	public TutorialBlackoutDialogueGlobalEnergyOverlayUI tutorialBlackoutDialogueGlobalEnergyOverlayUI;
	public ScenarioCustomIntroPanelUI scenarioCustomIntroPanelUI;
	public NotificationsPanelUI notificationsPanelUI;
	public HelpPanelUI topLeftHelpPanelUI;
	public ColonyStatsPanelUI colonyStatsPanelUI;
	public MarketPanel marketPanel;
	public AgeOverviewPanelUI ageOverviewPanelUI;
	public AgeOverview2PanelUI ageOverview2PanelUI;
	public EnergyOverviewPanelUI energyOverviewPanelUI;
	public ColonyNameUI colonyNameUI;
	public AgeUI ageUI;
	public Tooltip2UI tooltip2UI;
	public MapOverviewPanelUI mapOverviewPanelUI;
	public Tutorial1PanelUI tutorial1PanelUI;
	public EntityInfoPanel2UI entityInfoPanel2UI;
	public LiveVictoryConditionsPanelUI liveVictoryConditionsPanelUI;
	public UnityEngine.GameObject topCentreGrp;
	public UITooltip2UI uiTooltip2UI;
	public InfoPanelUI infoPanelUI;
	public ChallengePanelUI challengePanelUI;
	public TechResearchOverview2PanelUI techResearchOverview2PanelUI;
	public ConstructionPanelUI constructionPanelUI;
	public UnityEngine.UI.RawImage debugMainDetailTextureImg;
	public InfoToast infoToast;

	CorePanelUI[] Panels => new CorePanelUI[]
	{
		tutorialDialogueOverlayPanelUI,
		scenarioCustomIntroPanelUI,
		notificationsPanelUI,
		topLeftHelpPanelUI,
		colonyStatsPanelUI,
		marketPanel,
		ageOverviewPanelUI,
		ageOverview2PanelUI,
		energyOverviewPanelUI,
		mapOverviewPanelUI,
		tutorial1PanelUI,
		entityInfoPanel2UI,
		infoPanelUI,
		challengePanelUI,
		techResearchOverview2PanelUI,
		constructionPanelUI,
		infoToast,
	};

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
		foreach (var panel in Panels)
		{
			panel.gameObject.SetActive(false);
		}
		tutorialBlackoutDialogueOverlayUI.gameObject.SetActive(false);
		tutorialBlackoutDialogueGlobalEnergyOverlayUI.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------
	public void InitGame()
	{
		gameObject.SetActive(true);
		foreach (var panel in Panels)
		{
			panel.InitGame();
		}
		colonyNameUI.InitGame();
		ageUI.InitGame();
		liveVictoryConditionsPanelUI.InitGame();
		GameEventAggregator.Listen<TutorialSegment, TutorialSegment>(this, "tutorialSegmentAdvanced", OnTutorialSegmentAdvanced);
	}

	//---------------------------------------------------------------------------------------------------
	public void UnInitGame()
	{
		foreach (var panel in Panels)
		{
			if (panel.gameObject.activeSelf)
			{
				panel.Close();
			}
			panel.UnInitGame();
		}
		tooltip2UI.UnInitGame();
		liveVictoryConditionsPanelUI.UnInitGame();
		GameEventAggregator.StopListening(this, "tutorialSegmentAdvanced");
		OnTutorialSegmentAdvanced(null, null);
		tutorial1PanelUI.Close();
		tutorialDialogueOverlayPanelUI.Close();
		entityInfoPanel2UI.Close();
		gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Each tutorial segment shows through the overlay whose code handles its dialogue: the controls
	/// in the dialogue panel beside their hints (Hide goes on), the global energy in its overlay, any
	/// other in the blackout overlay (Next goes on); its objectives are listed under it.
	/// </summary>
	void OnTutorialSegmentAdvanced(TutorialSegment prevSegment, TutorialSegment segment)
	{
		tutorialBlackoutDialogueOverlayUI.gameObject.SetActive(false);
		tutorialBlackoutDialogueGlobalEnergyOverlayUI.gameObject.SetActive(false);
		ResourceSingleton<AssetPoolManager>.Instance.ResetItems<TutorialDialoguePanelGameObjectiveRowUI>();
		if (segment == null)
		{
			return;
		}
		UnityEngine.Component overlay;
		switch (segment.dialogueId)
		{
			case TutorialDialogueID.T1_KeyboardControls:
			case TutorialDialogueID.T1_MouseControls:
			case TutorialDialogueID.T1_SpeedControls:
				tutorial1PanelUI.Activate();
				tutorialDialogueOverlayPanelUI.Init(new System.Collections.Generic.List<string> { Lexicon.GetTutorialDialogue(segment.dialogueId) });
				overlay = tutorialDialogueOverlayPanelUI;
				break;
			case TutorialDialogueID.T1_ExplainGlobalEnergy2:
			case TutorialDialogueID.T1_ExplainGlobalEnergy2aa:
			case TutorialDialogueID.T1_ExplainGlobalEnergy2a:
			case TutorialDialogueID.T1_ExplainGlobalEnergy2b:
				tutorialBlackoutDialogueGlobalEnergyOverlayUI.Init(segment);
				overlay = tutorialBlackoutDialogueGlobalEnergyOverlayUI;
				break;
			default:
				tutorialBlackoutDialogueOverlayUI.Init(segment);
				overlay = tutorialBlackoutDialogueOverlayUI;
				break;
		}
		foreach (GameObjective objective in segment.objectives)
		{
			TutorialDialoguePanelGameObjectiveRowUI row = ResourceSingleton<AssetPoolManager>.Instance.Get<TutorialDialoguePanelGameObjectiveRowUI>();
			row.Init(objective);
			row.Activate(overlay.transform);
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Shows the help of the type beside a panel, in the holder the panel gives.
	/// </summary>
	public void OpenTopLeftHelpPanel(UnityEngine.Transform holder, Lexicon.HelpType helpType)
	{
		topLeftHelpPanelUI.transform.SetParent(holder, false);
		topLeftHelpPanelUI.Init(helpType);
		topLeftHelpPanelUI.Activate();
	}

	//---------------------------------------------------------------------------------------------------
	public void CloseTopLeftHelpPanel()
	{
		topLeftHelpPanelUI.Close();
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The map overview closes: its own Close tells of it (false); a jump from its map asks for it
	/// to be closed (true), the editor's own in the map editor.
	/// </summary>
	public void CloseMapOverviewPanel(bool isClosingPanel)
	{
		if (isClosingPanel && CoreManager.instance.IsInScenarioEditor())
		{
			MapEditorUI.instance.mapPanelUI.Close();
		}
		else if (isClosingPanel)
		{
			mapOverviewPanelUI.Close();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void SetDebugMainDetailTexture(UnityEngine.Texture2D texture)
	{
		debugMainDetailTextureImg.texture = texture;
	}

	//---------------------------------------------------------------------------------------------------
	public void SetDebugMainDetailTextureVis(bool isVisible)
	{
		debugMainDetailTextureImg.gameObject.SetActive(isVisible);
	}

	//---------------------------------------------------------------------------------------------------
	public void ActivateInfoToast(InfoToast.Type type, string title, string message)
	{
		infoToast.Activate(type, title, message);
	}
}
