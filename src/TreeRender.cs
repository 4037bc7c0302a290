/// <summary>
/// What draws a tree in the world.
/// </summary>
public class TreeRender : EntityRender
{
}
