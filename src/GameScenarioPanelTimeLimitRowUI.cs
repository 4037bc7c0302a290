/*
 * Shows a time limit and a countdown. Init stores the limit in ticks and fills both labels. Each
 * Update rewrites the time left while the row is open, and Close stops those rewrites, leaving the
 * last text in place.
 */
using TMPro;

/// <summary>
/// The game's time limit, and the time left, counted down while the row is open.
/// </summary>
public class GameScenarioPanelTimeLimitRowUI : BaseMonoBehaviour
{
	public TextMeshProUGUI timeLimitLbl;
	public TextMeshProUGUI timeLeftLbl;

	int tickLimit;
	bool isOpen;

	//---------------------------------------------------------------------------------------------------
	public void Init(int tickLimit)
	{
		this.tickLimit = tickLimit;
		isOpen = true;
		timeLimitLbl.text = tickLimit.FormatGameTimeWordy();
		Refresh();
	}

	//---------------------------------------------------------------------------------------------------
	public void Close()
	{
		isOpen = false;
	}

	//---------------------------------------------------------------------------------------------------
	void Update()
	{
		if (isOpen)
		{
			Refresh();
		}
	}

	//---------------------------------------------------------------------------------------------------
	void Refresh()
	{
		// Floored at zero: a 1000-tick limit at game tick 1200 shows 0, not -200.
		timeLeftLbl.text = System.Math.Max(0, tickLimit - Game.instance.gameTick).FormatGameTime();
	}
}
