/// <summary>
/// A BaseMonoBehaviour subclass whose only member is an empty Type enum.
/// </summary>
public class InWorldEntityOverlayBaseUI : BaseMonoBehaviour
{
	public enum Type
	{
	}
}
