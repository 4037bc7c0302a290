/// <summary>
/// No named values are declared; the default is zero.
/// </summary>
public enum TrainEngineID
{
}
