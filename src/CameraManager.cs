using UnityEngine;

/// <summary>
/// The camera over the world: it can be turned off, and centred on a floor position.
/// </summary>
public class CameraManager : BaseMonoBehaviour
{
	public static CameraManager instance;

	public Camera cam;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}

	//---------------------------------------------------------------------------------------------------
	public void SetEnabled(bool isEnabled)
	{
		cam.enabled = isEnabled;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Floor tile (x, y) is at world (x, y).
	/// </summary>
	public void CentreOnFloorPosition(FloorIntVector2 coord)
	{
		cam.transform.position = new Vector3(coord.x, coord.y, cam.transform.position.z);
	}
}
