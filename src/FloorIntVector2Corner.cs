/// <summary>
/// A corner of a tile: the tile's offset and the corner's index (0 to 3 = TL, TR, BL, BR).
/// </summary>
public struct FloorIntVector2Corner
{
	public FloorIntVector2 coord;
	public int cornerIndex;
}
