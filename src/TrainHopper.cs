/// <summary>
/// An empty class declaring no fields or methods.
/// </summary>
public class TrainHopper
{
}
