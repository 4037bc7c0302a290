/// <summary>
/// A map editor panel that the editor only shows.
/// </summary>
public class MapEditorMarketPanelUI : BaseMonoBehaviour
{
	public void Activate()
	{
		gameObject.SetActive(true);
	}
}
