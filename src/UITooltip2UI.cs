using UnityEngine;
using TMPro;

/// <summary>
/// The tooltip of the in-game UI: a title and a text that a hovered part of a panel shows, until
/// that part hides it.
/// </summary>
public class UITooltip2UI : BaseMonoBehaviour
{
	public TextMeshProUGUI titleLbl;
	public TextMeshProUGUI bodyLbl;

	Component owner;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		gameObject.SetActive(false);
	}

	//---------------------------------------------------------------------------------------------------
	public void Activate(Component owner, string title, string body)
	{
		this.owner = owner;
		titleLbl.text = title;
		bodyLbl.text = body;
		gameObject.SetActive(true);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Hides the tooltip if the owner shows it; another part's tooltip stays.
	/// </summary>
	public void Deactivate(Component owner)
	{
		if (this.owner != owner) return;
		this.owner = null;
		gameObject.SetActive(false);
	}
}
