/// <summary>
/// Settings of the world that are set first and applied together.
/// </summary>
public class GameEnvironmentVariables
{
	bool isFogOfWar = true;

	public void SetFogOfWar(bool isFogOfWar)
	{
		this.isFogOfWar = isFogOfWar;
	}

	public bool IsFogWar()
	{
		return isFogOfWar;
	}

	public void Apply()
	{
		Game.instance.isFogOfWar = isFogOfWar;
	}
}
