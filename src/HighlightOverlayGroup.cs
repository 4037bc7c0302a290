/*
 * One highlight: a layer number, a colour, and the overlay to draw on each floor tile layer. Add
 * merges into the map, and a later overlay for the same layer replaces the earlier one. Set clears
 * first so only the given layers remain, and its three-argument form also sets the colour.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Layers highlighted together, each with its overlay, in one colour.
/// </summary>
public class HighlightOverlayGroup
{
	public int layer;
	public Dictionary<FloorTileLayer, TerrainOverlayTypeId> overlays = new Dictionary<FloorTileLayer, TerrainOverlayTypeId>();
	public Color colour = Color.white;

	public void Clear()
	{
		// Leaves layer and colour unchanged.
		overlays.Clear();
	}

	public void Add(FloorTileLayer floorTileLayer, TerrainOverlayTypeId overlay)
	{
		overlays[floorTileLayer] = overlay;
	}

	public void Add(List<FloorTileLayer> floorTileLayers, TerrainOverlayTypeId overlay)
	{
		foreach (FloorTileLayer floorTileLayer in floorTileLayers)
		{
			overlays[floorTileLayer] = overlay;
		}
	}

	public void Set(FloorTileLayer floorTileLayer, TerrainOverlayTypeId overlay)
	{
		Clear();
		Add(floorTileLayer, overlay);
	}

	public void Set(List<FloorTileLayer> floorTileLayers, TerrainOverlayTypeId overlay)
	{
		Clear();
		Add(floorTileLayers, overlay);
	}

	public void Set(List<FloorTileLayer> floorTileLayers, TerrainOverlayTypeId overlay, Color colour)
	{
		Set(floorTileLayers, overlay);
		this.colour = colour;
	}
}
