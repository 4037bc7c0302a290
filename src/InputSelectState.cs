/// <summary>
/// The game's selection: the entity under the pointer shows in the cursor tooltip, and a click
/// opens the entity info panel for it.
/// </summary>
public class InputSelectState : InputBaseState
{
	public InputSelectState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public override void Update()
	{
		Entity entity = GetHoveredEntity();
		if (entity != null)
		{
			Tooltip2UI.instance.Activate(entity, Tooltip2UI.State.DEFAULT);
		}
		else if (hasFloorTileLayerChanged)
		{
			Tooltip2UI.instance.Deactivate();
		}
		Tooltip2UI.instance.CustomUpdate();
	}

	//---------------------------------------------------------------------------------------------------
	public override void OnLeftMouseDown()
	{
		Entity entity = GetHoveredEntity();
		if (entity != null)
		{
			GameUI.instance.entityInfoPanel2UI.Open(entity);
		}
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Boats are picked on water too.
	/// </summary>
	public override InputManager.TerrainHitMode GetTerrainHitMode()
	{
		return InputManager.TerrainHitMode.BOTH;
	}

	//---------------------------------------------------------------------------------------------------
	Entity GetHoveredEntity()
	{
		return currentFloorTileLayer != null ? currentFloorTileLayer.occupier : null;
	}
}
