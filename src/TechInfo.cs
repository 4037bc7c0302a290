/// <summary>
/// Empty class: no fields, properties or methods are declared.
/// </summary>
public class TechInfo
{
}
