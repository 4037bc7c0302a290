/// <summary>
/// A class with no fields, properties or methods declared.
/// </summary>
public class Projectile
{
}
