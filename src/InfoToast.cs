using TMPro;

/// <summary>
/// A short message over the game, such as why an action cannot be done.
/// </summary>
public class InfoToast : CorePanelUI
{
	public enum Type
	{
		ERROR,
	}

	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI messageLbl;
	public Type type;

	//---------------------------------------------------------------------------------------------------
	public void Activate(Type type, string title, string message)
	{
		this.type = type;
		titleLbl.text = title;
		messageLbl.text = message;
		Activate();
	}
}
