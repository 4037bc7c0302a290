using UnityEngine.UI;

/// <summary>
/// The panel that shows the selected entity; while the tutorial explains it, it cannot be closed.
/// </summary>
public class EntityInfoPanel2UI : CorePanelUI
{
	public Button closeBtn;

	//---------------------------------------------------------------------------------------------------
	public void SetCloseable(bool isCloseable)
	{
		closeBtn.gameObject.SetActive(isCloseable);
	}
}
