/// <summary>
/// A section of the cursor tooltip with more about what it shows; Refresh redraws it.
/// </summary>
public class TooltipExtraUI : BaseMonoBehaviour
{
	public virtual void Refresh()
	{
	}
}
