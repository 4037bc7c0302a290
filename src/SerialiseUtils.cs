/// <summary>
/// Helpers for ISerialisable objects.
/// </summary>
public static class SerialiseUtils
{
	/// <summary>
	/// Writes the object at the start of the buffer; returns the length written.
	/// </summary>
	public static int GetSerialisation(ISerialisable obj, byte[] buffer)
	{
		return obj.Serialise(buffer, 0);
	}
}
