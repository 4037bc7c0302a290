/// <summary>
/// Developer aids: when on, the UI shows uids.
/// </summary>
public class DevTools : BaseMonoBehaviour
{
	public bool isOn;

	public static event System.Action<bool> onToggled;

	public void Toggle(bool isOn)
	{
		this.isOn = isOn;
		onToggled?.Invoke(isOn);
		GameEventAggregator.Emit("devToolsToggled", isOn);
	}

	/// <summary>
	/// Shift held while the tools are on: a developer override.
	/// </summary>
	public bool IsShift()
	{
		return isOn && (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift));
	}
}
