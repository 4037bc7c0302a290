using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Map-editor block sculpting: which part of a tile a drag moves.
/// </summary>
public class InputGodBlockSculptState : InputBaseState
{
	public enum SculptMode
	{
		WHOLE,
		SIDE,
		CORNER,
		VERTEX,
	}

	public static event Action<SculptMode> onModeChanged;

	public SculptMode sculptMode;

	/// <summary>
	/// What a drag moves: layers, each with one of its corners (0 to 3 = TL, TR, BL, BR).
	/// </summary>
	List<(FloorTileLayer layer, int corner)> dragCorners = new List<(FloorTileLayer layer, int corner)>();
	UnityEngine.Vector3 dragStartPosition;

	public InputGodBlockSculptState(InputManager.InputMode inputMode, bool isDebug) : base(inputMode, isDebug) { }

	public void ChangeMode(SculptMode sculptMode)
	{
		this.sculptMode = sculptMode;
		onModeChanged?.Invoke(sculptMode);
	}

	//---------------------------------------------------------------------------------------------------
	/// <summary>
	/// The drag takes the whole tile under the pointer, its nearest side or corner, or that corner's
	/// vertex with the corners of the tiles that share it.
	/// </summary>
	public override void OnLeftMouseDown()
	{
		if (currentFloorTileLayer == null)
		{
			return;
		}
		FloorData floorData = Game.instance.floorData;
		int corner = floorData.GetCornerIndex(currentTerrainInputPosition);
		int[] corners = sculptMode == SculptMode.WHOLE ? new[] { 0, 1, 2, 3 }
			: sculptMode == SculptMode.SIDE ? FloorTileLayer.SIDE_CORNERS[floorData.GetSideIndex(currentTerrainInputPosition)]
			: new[] { corner };
		dragCorners.AddRange(corners.Select(c => (currentFloorTileLayer, c)));
		if (sculptMode == SculptMode.VERTEX)
		{
			foreach (FloorIntVector2Corner neighbour in FloorIntVector2.GetNeighbourCorners(corner))
			{
				FloorTileLayer layer = floorData.GetLandLayer(currentFloorTileLayer.coord + neighbour.coord);
				if (layer != null)
				{
					dragCorners.Add((layer, neighbour.cornerIndex));
				}
			}
		}
		dragCorners.ForEach(part => part.layer.StoreCurrentHeight(true));
		dragStartPosition = currentTerrainInputPosition;
	}

	/// <summary>
	/// As a corner drag: 19 steps a world unit of upward travel, whole steps toward zero.
	/// </summary>
	public override void Update()
	{
		int change = (int)((currentTerrainInputPosition.y - dragStartPosition.y) * 19f);
		dragCorners.ForEach(part => part.layer.ResetFromStoredHeight());
		dragCorners.ForEach(part => part.layer.renderUpperHeightData[part.corner] += change);
	}

	/// <summary>
	/// The moved heights are kept through a sculpt command.
	/// </summary>
	public override void OnLeftMouseUp()
	{
		var refData = dragCorners.Select(part => part.layer).Distinct().Select(layer => new FloorTileLayerHeightRef { layerRef = layer.GetRef(), cornerHeights = layer.renderUpperHeightData.ToArray() }).ToList();
		dragCorners.Clear();
		if (refData.Count > 0)
		{
			Game.instance.RecordUserCommand(new DoSculptUserCommand(refData));
		}
	}
}
