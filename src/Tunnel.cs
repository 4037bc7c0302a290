/// <summary>
/// Empty class; no fields, properties or methods appear.
/// </summary>
public class Tunnel
{
}
