/// <summary>
/// What one of the game's servers answered.
/// </summary>
public class ServerResponse
{
	public bool isSuccess;
	public string message;
}
