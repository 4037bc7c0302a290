/// <summary>
/// A map editor panel that the editor only shows.
/// </summary>
public class MapEditorPlayersPanelUI : BaseMonoBehaviour
{
	public void Activate()
	{
		gameObject.SetActive(true);
	}
}
