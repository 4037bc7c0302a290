using System;

/// <summary>
/// Map-editor fish painting: the kind of water content a click places.
/// </summary>
public class InputGodPaintWaterContentState : InputBaseState
{
	public static event Action<WaterContentID> onTypeChanged;
	public static event Action onFishCountChanged;

	public WaterContentID currentWaterContentTypeId = WaterContentID.ROCK_FISH;

	public InputGodPaintWaterContentState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public void ChangeWaterContent(WaterContentID waterContentTypeId)
	{
		currentWaterContentTypeId = waterContentTypeId;
		onTypeChanged?.Invoke(waterContentTypeId);
	}

	//---------------------------------------------------------------------------------------------------
	public override InputManager.TerrainHitMode GetTerrainHitMode()
	{
		return InputManager.TerrainHitMode.BOTH;
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// Places one of the kind in the water under the pointer, where there is none yet.
	/// </summary>
	public override void OnLeftMouseDown()
	{
		if (currentHitType != InputManager.TerrainHitType.WATER || currentFloorTileLayer.HasEnvironmentOccupier(EntityInfo.Type.WATER_CONTENT))
		{
			return;
		}
		Game.instance.AddEntityOnLayer(new WaterContent { typeId = currentWaterContentTypeId }, currentFloorTileLayer);
		onFishCountChanged?.Invoke();
	}
}
