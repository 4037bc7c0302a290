/// <summary>
/// What draws the world. It keeps what it is asked to draw; there is no picture.
/// </summary>
public class GameRender : BaseMonoBehaviour
{
	public static GameRender instance;

	public FloorRender floorRender;

	//---------------------------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}
}
