using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A whole-number position on the floor grid; also used as a facing, one step along an axis.
/// </summary>
public struct FloorIntVector2 : ISerialisable
{
	public int x;
	public int y;

	public FloorIntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	// Facings in rotation order: north, east, south, west.
	static readonly FloorIntVector2[] ROTATIONS =
	{
		new FloorIntVector2(0, 1),
		new FloorIntVector2(1, 0),
		new FloorIntVector2(0, -1),
		new FloorIntVector2(-1, 0),
	};

	/// <summary>
	/// The mean of the positions, rounded to a tile.
	/// </summary>
	public static FloorIntVector2 GetCentre(IEnumerable<FloorIntVector2> coords)
	{
		return new FloorIntVector2((int)System.Math.Round(coords.Average(coord => coord.x)), (int)System.Math.Round(coords.Average(coord => coord.y)));
	}

	/// <summary>
	/// Facing north: no turn.
	/// </summary>
	public static readonly FloorIntVector2 DEFAULT_ROTATION = ROTATIONS[0];

	public static FloorIntVector2 operator +(FloorIntVector2 a, FloorIntVector2 b)
	{
		return new FloorIntVector2(a.x + b.x, a.y + b.y);
	}

	/// <summary>
	/// Turns this offset or facing a quarter clockwise per step (north becomes east).
	/// </summary>
	public void Rotate(int steps)
	{
		for (int i = 0; i < (steps % 4 + 4) % 4; i++)
		{
			this = new FloorIntVector2(y, -x);
		}
	}

	/// <summary>
	/// Turns this offset as far as the facing is turned from north.
	/// </summary>
	public void Rotate(FloorIntVector2 rotation)
	{
		Rotate(rotation.ToRotationInt());
	}

	/// <summary>
	/// The three other tiles that share a corner (0 to 3 = TL, TR, BL, BR), as offsets, each with
	/// the index that corner has in it.
	/// </summary>
	public static List<FloorIntVector2Corner> GetNeighbourCorners(int cornerIndex)
	{
		int dx = cornerIndex % 2 == 1 ? 1 : -1;
		int dy = cornerIndex < 2 ? 1 : -1;
		return new List<FloorIntVector2Corner>
		{
			new FloorIntVector2Corner { coord = new FloorIntVector2(dx, 0), cornerIndex = cornerIndex ^ 1 },
			new FloorIntVector2Corner { coord = new FloorIntVector2(0, dy), cornerIndex = cornerIndex ^ 2 },
			new FloorIntVector2Corner { coord = new FloorIntVector2(dx, dy), cornerIndex = cornerIndex ^ 3 },
		};
	}

	/// <summary>
	/// The larger of the two axis distances: cheap, and enough to sort by nearness.
	/// </summary>
	public static float VeryCheapDistance(FloorIntVector2 a, FloorIntVector2 b)
	{
		return System.Math.Max(System.Math.Abs(a.x - b.x), System.Math.Abs(a.y - b.y));
	}

	public static FloorIntVector2 CreateFromRotationInt(int rotation)
	{
		return ROTATIONS[rotation];
	}

	public int ToRotationInt()
	{
		return System.Array.IndexOf(ROTATIONS, this);
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}

	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(x, buffer, offset);
		return DataEncoder.Encode(y, buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out x, buffer, offset);
		return DataEncoder.Decode(out y, buffer, offset);
	}
}
