using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A marker the map editor shows over a floor tile, in the colour its entry gives.
/// </summary>
public class InWorldCoordOverlayUI : AssetPoolItem
{
	public Image iconImg;

	PlayerFixedOverlayCoordEntry entry;

	//---------------------------------------------------------------------------------------------------
	public void Init(PlayerFixedOverlayCoordEntry entry)
	{
		this.entry = entry;
		UpdateDisplayProperties();
	}

	//---------------------------------------------------------------------------------------------------
	public void UpdateDisplayProperties()
	{
		iconImg.color = entry.colour;
		RefreshPosition();
	}

	//---------------------------------------------------------------------------------------------------
	public void RefreshPosition()
	{
		transform.position = Game.instance.floorData.GetFloorTile(entry.coord).renderPosition;
	}
}
