/// <summary>
/// Lists fog states; CLEAR is 0, so a default FogOfWarState is CLEAR.
/// </summary>
public enum FogOfWarState
{
	CLEAR,
	HIDDEN,
}
