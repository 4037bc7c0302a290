/// <summary>
/// A position on the floor between grid points.
/// </summary>
public struct FloorVector2
{
	public float x;
	public float y;

	public FloorVector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
}
