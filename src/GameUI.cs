/// <summary>
/// Holds the in-game panels, one field each as the scene wires them; they start hidden. The game
/// UI shows while a game runs: InitGame and UnInitGame pass on to every panel as a game starts and
/// ends.
/// </summary>
public class GameUI : BaseMonoBehaviour
{
	public enum InGameEntityInfoMode
	{
	}

	public static GameUI instance;

	public TutorialDialogueOverlayPanelUI tutorialDialogueOverlayPanelUI;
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
	}

	//---------------------------------------------------------------------------------------------------
	public void UnInitGame()
	{
		foreach (var panel in Panels)
		{
			panel.UnInitGame();
		}
		tooltip2UI.UnInitGame();
		liveVictoryConditionsPanelUI.UnInitGame();
		gameObject.SetActive(false);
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
	/// to be closed (true).
	/// </summary>
	public void CloseMapOverviewPanel(bool isClosingPanel)
	{
		if (isClosingPanel)
		{
			mapOverviewPanelUI.Close();
		}
	}

	//---------------------------------------------------------------------------------------------------
	public void ActivateInfoToast(InfoToast.Type type, string title, string message)
	{
		infoToast.Activate(type, title, message);
	}
}
