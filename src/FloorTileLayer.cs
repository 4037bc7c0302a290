using System.Collections.Generic;

public class FloorTileLayer
{
	public FloorTile parentTile;
	public FloorIntVector2 coord;
	public int layerIndex;
	public Type type;
	public bool isFertile;
	/// <summary>
	/// The road or path laid on the layer; LandRouteID._None for none.
	/// </summary>
	public LandRouteID landRouteTypeId = LandRouteID._None;
	/// <summary>
	/// Twelve heights, as saves keep them: 0 to 3 the corner heights (TL, TR, BL, BR), 4 to 7 the
	/// heights the map gave them, which a sculpt reset returns to.
	/// </summary>
	public int[] heights = new int[12];
	/// <summary>
	/// The corner heights before a drag, which the drag moves from.
	/// </summary>
	public int[] storedHeightData = new int[4];
	int[] renderHeights;
	/// <summary>
	/// The entity standing on the layer: a building, a flora, a deposit.
	/// </summary>
	public Entity occupier;
	/// <summary>
	/// Entities that share the layer with its occupier, such as fish in water.
	/// </summary>
	public List<Entity> environmentOccupiers = new List<Entity>();

	/// <summary>
	/// Turns the layers of a route into steps.
	/// </summary>
	public static void ConvertListToDirections(List<FloorTileLayerRef> layerRefs, List<FloorTileLayerDirectionsItem> items)
	{
		for (int i = 0; i < layerRefs.Count; i++)
		{
			items.Add(new FloorTileLayerDirectionsItem
			{
				coord = layerRefs[i].coord,
				layerIndex = layerRefs[i].layerIndex,
			});
		}
	}

	/// <summary>
	/// The corner heights as drawn: a drag moves them; confirming or a sculpt command makes them the
	/// layer's own.
	/// </summary>
	public int[] renderUpperHeightData
	{
		get
		{
			if (renderHeights == null)
			{
				renderHeights = new int[4];
				System.Array.Copy(heights, renderHeights, 4);
			}
			return renderHeights;
		}
	}

	public bool IsUnoccupied()
	{
		return occupier == null;
	}

	public bool CanSculpt()
	{
		string errorString = "";
		return CanSculpt(ref errorString);
	}

	/// <summary>
	/// Only the local player's own land with nothing on it can be sculpted.
	/// </summary>
	public bool CanSculpt(ref string errorString)
	{
		if (type != Type.LAND || parentTile.owner != Player.me)
		{
			errorString = I2.Loc.LocalizationManager.GetTranslation("CantSculpt_NotOwnLand");
			return false;
		}
		if (!IsUnoccupied())
		{
			errorString = I2.Loc.LocalizationManager.GetTranslation("CantSculpt_Occupied");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Heights are saved as bytes, 0 to 255; -1 asks whether the corner can be sculpted at all.
	/// </summary>
	public bool CanSetToHeight(int cornerIndex, int height, bool visualUpdate)
	{
		return cornerIndex >= 0 && cornerIndex < 4 && height >= -1 && height <= 255;
	}

	public void StoreCurrentHeight(bool visualUpdate)
	{
		System.Array.Copy(renderUpperHeightData, storedHeightData, 4);
	}

	public void AdjustCornerHeightFromStored(int cornerIndex, int delta, bool visualUpdate)
	{
		System.Array.Copy(storedHeightData, renderUpperHeightData, 4);
		renderUpperHeightData[cornerIndex] += delta;
	}

	public void ResetFromStoredHeight()
	{
		System.Array.Copy(storedHeightData, renderUpperHeightData, 4);
	}

	public void ClearStoredHeight()
	{
		System.Array.Clear(storedHeightData, 0, 4);
	}

	public void ConfirmUpperHeights(bool visualUpdate)
	{
		System.Array.Copy(renderUpperHeightData, heights, 4);
	}

	/// <summary>
	/// The corners take the heights given (TL, TR, BL, BR), drawn and kept.
	/// </summary>
	public void SetUpperHeights(int[] cornerHeights)
	{
		System.Array.Copy(cornerHeights, renderUpperHeightData, 4);
		ConfirmUpperHeights(true);
	}

	/// <summary>
	/// The two corners of a side (0 to 3 = S, W, E, N) go back to the map's heights.
	/// </summary>
	public void ResetSide(int sideIndex)
	{
		int[] corners = SIDE_CORNERS[sideIndex];
		foreach (int corner in corners)
		{
			renderUpperHeightData[corner] = heights[4 + corner];
		}
		ConfirmUpperHeights(true);
	}

	public static readonly int[][] SIDE_CORNERS = { new[] { 2, 3 }, new[] { 0, 2 }, new[] { 1, 3 }, new[] { 0, 1 } };

	/// <summary>
	/// Hides or shows what shares the layer, such as fish, while the layer is sculpted.
	/// </summary>
	public void SetEnvironmentOccupierVisibility(bool isVisible)
	{
		foreach (Entity entity in environmentOccupiers)
		{
			if (entity.TryGetRender(out EntityRender render))
			{
				render.gameObject.SetActive(isVisible);
			}
		}
	}

	public bool IsFertile()
	{
		return isFertile;
	}

	public bool HasOccupier<T>(out T occupier) where T : Entity
	{
		occupier = this.occupier as T;
		return occupier != null;
	}

	public bool HasEnvironmentOccupier(EntityInfo.Type type)
	{
		return environmentOccupiers.Exists(occupier => occupier.type == type);
	}

	public FloorTileLayerRef GetRef()
	{
		return new FloorTileLayerRef(coord, layerIndex);
	}

	/// <summary>
	/// Where the layer is and its kind, as the map editor's debug bar shows the hovered layer.
	/// </summary>
	public override string ToString()
	{
		return coord + " " + layerIndex + " " + type;
	}

	public enum DetailType
	{
	}

	public enum NeighbourStatus
	{
	}

	public enum OccupierType
	{
	}

	public enum RoadPathNeighbourStatus
	{
	}

	public enum Type
	{
		LAND,
		WATER,
	}
}
