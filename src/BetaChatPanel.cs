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
	/// The listeners are added on enable and removed on disable so repeated enables never stack
	/// handlers.
	/// </summary>
	void OnEnable ()
	{
		enableBtn.onClick.AddListener (DoEnable);
		disableBtn.onClick.AddListener (DoDisable);
		Refresh ();
	}

	void OnDisable ()
	{
		enableBtn.onClick.RemoveListener (DoEnable);
		disableBtn.onClick.RemoveListener (DoDisable);
	}

	void DoEnable ()
	{
		isEnabled = true;
		Refresh ();
	}

	void DoDisable ()
	{
		isEnabled = false;
		Refresh ();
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
