/// <summary>
/// A map editor panel that the editor only shows.
/// </summary>
public class MapEditorSettingsPanelUI : BaseMonoBehaviour
{
	public void Activate()
	{
		gameObject.SetActive(true);
	}
}
