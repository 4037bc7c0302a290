using UnityEngine.UI;

/// <summary>
/// One icon of the map editor's tool bar: the input mode its toggle switches to.
/// </summary>
public class MapEditorInputModeIcon : BaseMonoBehaviour
{
	public InputManager.InputMode inputMode;
	public Toggle mainTgl;

	//---------------------------------------------------------------------------------------------------
	public void Refresh(bool isUnlocked, bool isDevMode)
	{
		mainTgl.interactable = isUnlocked;
	}
}
