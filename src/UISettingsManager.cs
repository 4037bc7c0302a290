/// <summary>
/// The UI's settings for a game, taken from its codex: set up with the game, reset when the codex is
/// made again.
/// </summary>
public class UISettingsManager : BaseMonoBehaviour
{
	Codex codex;

	//---------------------------------------------------------------------------------------------------
	public void InitGame()
	{
		codex = Game.instance.codex;
	}

	//---------------------------------------------------------------------------------------------------
	public void Reset()
	{
		codex = null;
	}
}
