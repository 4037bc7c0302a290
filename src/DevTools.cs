/// <summary>
/// Developer aids: when on, the UI shows uids.
/// </summary>
public class DevTools : BaseMonoBehaviour
{
	public bool isOn;
}
