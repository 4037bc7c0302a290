using UnityEngine;

/// <summary>
/// The camera over the world: it can be turned off, and centred on a floor position. The map
/// camera shows the floor in the map overview: whole at zoom 0, MAX_MAP_ZOOM times closer at 1.
/// </summary>
public class CameraManager : BaseMonoBehaviour
{
	public static CameraManager instance;

	public Camera cam;
	public Camera mapCam;

	const float MAX_MAP_ZOOM = 4f;
	float mapZoomFactor;
	Vector3 mapFocusPosition;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Whether the camera draws the water.
	/// </summary>
	public bool isWaterVisible = true;

	public void ToggleWaterVisibility(bool isVisible)
	{
		isWaterVisible = isVisible;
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

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Applies the zoom and keeps the map camera over the floor (centred where the view is wider).
	/// </summary>
	public void CustomMapCameraUpdate()
	{
		FloorData floorData = Game.instance.floorData;
		mapCam.orthographicSize = Mathf.Max(floorData.width * (float)mapCam.pixelHeight / mapCam.pixelWidth, floorData.height) / 2f / (1f + mapZoomFactor * (MAX_MAP_ZOOM - 1f));
		Vector3 pos = mapCam.transform.position;
		mapCam.transform.position = new Vector3(ClampToFloor(pos.x, floorData.width, mapCam.orthographicSize * mapCam.pixelWidth / mapCam.pixelHeight), ClampToFloor(pos.y, floorData.height, mapCam.orthographicSize), pos.z);
	}

	float ClampToFloor(float centre, float floorSize, float halfView)
	{
		return halfView * 2f >= floorSize ? floorSize / 2f : System.Math.Clamp(centre, halfView, floorSize - halfView);
	}

	//---------------------------------------------------------------------------------------------------
	public float GetZoomFactor()
	{
		return mapZoomFactor;
	}

	public void SetZoomFactor(float zoomFactor)
	{
		mapZoomFactor = System.Math.Clamp(zoomFactor, 0f, 1f);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Where the floor position is in the map camera's view, 0 to 1 across and up.
	/// </summary>
	public Vector3 GetPosForWorldObj(FloorIntVector2 coord)
	{
		return mapCam.WorldToViewportPoint(new Vector3(coord.x, coord.y, 0f));
	}

	Vector3 MapViewToWorld(Vector2 viewPos)
	{
		return mapCam.ScreenToWorldPoint(new Vector3(viewPos.x * mapCam.pixelWidth, viewPos.y * mapCam.pixelHeight, 0f));
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Remembers the world position under the point of the map (0 to 1 across and up).
	/// </summary>
	public void SetMapFocusPoint(Vector2 viewPos)
	{
		mapFocusPosition = MapViewToWorld(viewPos);
	}

	public void CentreOnMapFocusPosition()
	{
		cam.transform.position = new Vector3(mapFocusPosition.x, mapFocusPosition.y, cam.transform.position.z);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Pans the map camera so the world under lastPos moves to newPos, as a drag does.
	/// </summary>
	public void MoveMapCam(Vector2 newPos, Vector2 lastPos)
	{
		mapCam.transform.position += MapViewToWorld(lastPos) - MapViewToWorld(newPos);
	}
}
