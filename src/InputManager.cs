using System;
using UnityEngine;

/// <summary>
/// What the pointer does in the world: the current input mode and its state. Each frame the state
/// is given the floor layer under the pointer, then its update, the mouse buttons and Esc.
/// </summary>
public class InputManager : BaseMonoBehaviour
{
	public enum InputMode
	{
		SCOUT,
		SELECT,
		GOD_SELECT,
		GOD_SCULPT,
		GOD_PAINT_TERRAIN,
		GOD_PAINT_FLORA,
		GOD_PAINT_MOUNTAIN_MINES,
		GOD_PAINT_NATURAL_RESOURCES,
		GOD_PAINT_FISH,
		GOD_CLEAR_ENTITIES,
		SCULPT_CORNER,
		SCULPT_RESET,
		SCULPT_SIDE_RESET,
		SCENARIO_PLAYER_START_POSITION,
	}

	/// <summary>
	/// Which layers a state takes as hit: land only, or land and water.
	/// </summary>
	public enum TerrainHitMode
	{
		TERRAIN,
		BOTH,
	}

	public enum TerrainHitType
	{
		NONE,
		TERRAIN,
		WATER,
	}

	public static InputManager instance;

	/// <summary>
	/// The new mode, then the one before it.
	/// </summary>
	public static event Action<InputMode, InputMode> onInputModeUpdated;

	public InputBaseState currentInputState;

	public FloorTileLayer currentHighlightFloorTileLayer;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
		currentInputState = new InputSelectState(InputMode.SELECT, false);
	}

	//---------------------------------------------------------------------------------------------------
	public void SwitchInputMode(InputMode inputMode)
	{
		InputBaseState state;
		switch (inputMode)
		{
			case InputMode.SELECT: state = new InputSelectState(inputMode, false); break;
			case InputMode.SCOUT: state = new InputScoutState(inputMode, false); break;
			case InputMode.SCULPT_CORNER: state = new InputSculptCornerState(inputMode, false); break;
			case InputMode.SCULPT_RESET: state = new InputSculptResetState(inputMode, false); break;
			case InputMode.SCULPT_SIDE_RESET: state = new InputSculptSideResetState(inputMode, false); break;
			case InputMode.SCENARIO_PLAYER_START_POSITION: state = new InputScenarioPlayerStartPositionState(inputMode, false); break;
			case InputMode.GOD_SELECT: state = new InputGodSelectState(inputMode, false); break;
			case InputMode.GOD_SCULPT: state = new InputGodSculptState(inputMode, false); break;
			case InputMode.GOD_PAINT_FLORA: state = new InputGodPaintFloraState(inputMode, false); break;
			case InputMode.GOD_PAINT_FISH: state = new InputGodPaintWaterContentState(inputMode, false); break;
			case InputMode.GOD_CLEAR_ENTITIES: state = new InputGodClearEntitiesState(inputMode, false); break;
			default: state = new InputBaseState(inputMode, false); break;
		}
		InputMode prevMode = currentInputState.inputMode;
		currentInputState.Exit();
		currentInputState = state;
		state.Enter();
		onInputModeUpdated?.Invoke(inputMode, prevMode);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The map editor's select mode is its own select tool.
	/// </summary>
	public void RevertToSelectMode()
	{
		SwitchInputMode(CoreManager.instance.IsInScenarioEditor() ? InputMode.GOD_SELECT : InputMode.SELECT);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Floor tile (x, y) is centred on world (x, y), as the camera places it.
	/// </summary>
	void Update()
	{
		if (Game.instance == null || Game.instance.floorData == null)
		{
			return;
		}
		InputBaseState state = currentInputState;
		Vector3 pointer = Input.mousePosition;
		Vector3 world = CameraManager.instance.cam.ScreenToWorldPoint(pointer);
		FloorTile tile = Game.instance.floorData.GetFloorTile(new FloorIntVector2(Mathf.RoundToInt(world.x), Mathf.RoundToInt(world.y)));
		FloorTileLayer layer = tile != null && tile.layers.Count > 0 ? tile.layers[0] : null;
		TerrainHitType hitType = layer == null ? TerrainHitType.NONE : layer.type == FloorTileLayer.Type.LAND ? TerrainHitType.TERRAIN : TerrainHitType.WATER;
		if (hitType == TerrainHitType.WATER && state.GetTerrainHitMode() == TerrainHitMode.TERRAIN)
		{
			layer = null;
			hitType = TerrainHitType.NONE;
		}
		currentHighlightFloorTileLayer = layer;
		state.SetPointer(pointer, world, layer, hitType);
		state.Update();
		if (Input.GetMouseButtonDown(0))
		{
			state.OnLeftMouseDown();
		}
		if (Input.GetMouseButtonUp(0))
		{
			currentInputState.OnLeftMouseUp();
		}
		if (Input.GetKeyDown(KeyCode.Escape) && currentInputState.Cancel())
		{
			RevertToSelectMode();
		}
	}
}
