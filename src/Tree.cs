/// <summary>
/// A tree: it grows until it is mature, when it can be felled.
/// </summary>
public class Tree : Flora
{
	/// <summary>
	/// How far it has grown, from 0 to 1.
	/// </summary>
	public float growthProgress;

	public Tree()
	{
		typeId = FloraID.Tree;
	}

	public float GetGrowthProgress()
	{
		return growthProgress;
	}
}
