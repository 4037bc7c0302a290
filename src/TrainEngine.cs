/// <summary>
/// A class with no members declared; it is empty.
/// </summary>
public class TrainEngine
{
}
