using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draggable panel switching between unconnected and connected groups by isEnabled.
/// </summary>
public class BetaChatPanel : DraggablePanel
{
	[Header ("Unconnected")]
	public GameObject unconnectedGrp;
	public Button enableBtn;

	[Header ("Connected")]
	public GameObject connectedGrp;
	public Button disableBtn;

	[Header ("Prefabs")]

	bool isEnabled;

	/// <summary>
	/// The listener is added on enable and removed on disable so repeated enables never stack
	/// handlers.
	/// </summary>
	void OnEnable ()
	{
		enableBtn.onClick.AddListener (DoEnable);
	}

	void OnDisable ()
	{
		enableBtn.onClick.RemoveListener (DoEnable);
	}

	void DoEnable ()
	{
	}

	void DoDisable ()
	{
	}

	void ToggleEnabled ()
	{
		isEnabled = !isEnabled;
	}

	void Refresh ()
	{
		unconnectedGrp.SetActive (!isEnabled);
		connectedGrp.SetActive (isEnabled);
	}
}
