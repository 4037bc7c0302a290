using System;

/// <summary>
/// Map-editor fish painting: the kind of water content a click places.
/// </summary>
public class InputGodPaintWaterContentState : InputBaseState
{
	public static event Action<WaterContentID> onTypeChanged;
	public static event Action onFishCountChanged;

	public WaterContentID currentWaterContentTypeId;

	public InputGodPaintWaterContentState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	//---------------------------------------------------------------------------------------------------
	public void ChangeWaterContent(WaterContentID waterContentTypeId)
	{
		currentWaterContentTypeId = waterContentTypeId;
		onTypeChanged?.Invoke(waterContentTypeId);
	}
}
