using UnityEngine;

/// <summary>
/// One input mode: what the pointer does in the world while the mode is current. The input manager
/// gives it the layer under the pointer each frame; the plain state (select) does nothing.
/// </summary>
public class InputBaseState
{
	public InputManager.InputMode inputMode;
	public bool isDebug;

	protected FloorTileLayer currentFloorTileLayer;
	protected bool hasFloorTileLayerChanged;
	protected Vector3 currentTerrainInputPosition;
	protected InputManager.TerrainHitType currentHitType;
	protected Vector3 currentPointerPosition;

	public InputBaseState(InputManager.InputMode inputMode, bool isDebug)
	{
		this.inputMode = inputMode;
		this.isDebug = isDebug;
	}

	//---------------------------------------------------------------------------------------------------
	public void SetPointer(Vector3 pointerPosition, Vector3 terrainPosition, FloorTileLayer layer, InputManager.TerrainHitType hitType)
	{
		hasFloorTileLayerChanged = layer != currentFloorTileLayer;
		currentFloorTileLayer = layer;
		currentPointerPosition = pointerPosition;
		currentTerrainInputPosition = terrainPosition;
		currentHitType = hitType;
	}

	public virtual void Enter()
	{
	}

	/// <summary>
	/// The mode's tooltip goes with it.
	/// </summary>
	public virtual void Exit()
	{
		Tooltip2UI.instance.Deactivate();
	}

	public virtual void Update()
	{
	}

	public virtual void OnLeftMouseDown()
	{
	}

	public virtual void OnLeftMouseUp()
	{
	}

	/// <summary>
	/// Esc: true lets the manager go back to select mode.
	/// </summary>
	public virtual bool Cancel()
	{
		return true;
	}

	public virtual InputManager.TerrainHitMode GetTerrainHitMode()
	{
		return InputManager.TerrainHitMode.TERRAIN;
	}

	/// <summary>
	/// The land layers of the tiles within the radius, in tiles, of the one under the pointer; none
	/// while the pointer is off the land.
	/// </summary>
	protected System.Collections.Generic.List<FloorTileLayer> GetBrushLayers(float radius)
	{
		var layers = new System.Collections.Generic.List<FloorTileLayer>();
		int reach = currentFloorTileLayer == null ? -1 : Mathf.FloorToInt(radius);
		for (int x = -reach; x <= reach; x++)
		{
			for (int y = -reach; y <= reach; y++)
			{
				FloorTileLayer layer = x * x + y * y <= radius * radius ? Game.instance.floorData.GetLandLayer(currentFloorTileLayer.coord + new FloorIntVector2(x, y)) : null;
				if (layer != null)
				{
					layers.Add(layer);
				}
			}
		}
		return layers;
	}

	protected bool IsShiftPressed()
	{
		return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
	}
}
