using System;

/// <summary>
/// Map-editor selection: a click picks the entity on the layer under the pointer; a selected flora
/// can be scaled.
/// </summary>
public class InputGodSelectState : InputBaseState
{
	public static event Action<Entity> onSelectedEntityChanged;

	public Entity selectedEntity;

	public InputGodSelectState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public override void OnLeftMouseDown()
	{
		SelectEntity(currentFloorTileLayer != null ? currentFloorTileLayer.occupier : null);
	}

	//---------------------------------------------------------------------------------------------------
	public void SelectEntity(Entity entity)
	{
		selectedEntity = entity;
		onSelectedEntityChanged?.Invoke(entity);
	}

	//---------------------------------------------------------------------------------------------------
	public void SetScale(float scale)
	{
		if (selectedEntity is Flora flora)
		{
			flora.scale = scale;
		}
	}
}
