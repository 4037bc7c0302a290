/// <summary>
/// Lists flora types; Crashed_Colony_Ship is 0, so it is also the default value.
/// </summary>
public enum FloraID
{
	Crashed_Colony_Ship,
	Tree,
	Boulder,
	Flower,
}
