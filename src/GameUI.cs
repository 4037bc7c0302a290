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

	CorePanelUI[] Panels => new CorePanelUI[]
	{
		tutorialDialogueOverlayPanelUI,
		scenarioCustomIntroPanelUI,
		notificationsPanelUI,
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
	}

	//---------------------------------------------------------------------------------------------------
	public void UnInitGame()
	{
		foreach (var panel in Panels)
		{
			panel.UnInitGame();
		}
		gameObject.SetActive(false);
	}
}
