/// <summary>
/// Empty enum with no named values; its default is zero.
/// </summary>
public enum ProjectileID
{
}
