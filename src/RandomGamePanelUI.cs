using System;

/// <summary>
/// The options of a random map; confirming hands them on to the panel's owner.
/// </summary>
public class RandomGamePanelUI : BaseMonoBehaviour
{
	public event Action onConfirm;

	MapGenerationSettings mapGenerationSettings;
	bool isMultiplayer;

	//---------------------------------------------------------------------------------------------------
	public void Init(MapGenerationSettings mapGenerationSettings, bool isMultiplayer)
	{
		this.mapGenerationSettings = mapGenerationSettings;
		this.isMultiplayer = isMultiplayer;
	}

	//---------------------------------------------------------------------------------------------------
	public void ClickConfirm()
	{
		onConfirm?.Invoke();
	}
}
