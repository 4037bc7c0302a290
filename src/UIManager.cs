using UnityEngine;

/// <summary>
/// The scene's UI: the camera its canvas is drawn with.
/// </summary>
public class UIManager : BaseMonoBehaviour
{
	public static UIManager instance;

	public Camera mainCamera;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}
}
