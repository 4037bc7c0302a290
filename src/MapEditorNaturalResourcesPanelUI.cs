/// <summary>
/// A map editor panel that the editor only shows.
/// </summary>
public class MapEditorNaturalResourcesPanelUI : BaseMonoBehaviour
{
	public void Activate()
	{
		gameObject.SetActive(true);
	}
}
