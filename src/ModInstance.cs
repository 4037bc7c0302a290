/// <summary>
/// A mod that a game runs with, named by its id.
/// </summary>
public class ModInstance
{
	public string id;

	public override string ToString()
	{
		return id;
	}
}
