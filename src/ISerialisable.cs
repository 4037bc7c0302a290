/// <summary>
/// An object that writes itself into a byte buffer at an offset and reads itself back; both return
/// the offset just past what they wrote or read.
/// </summary>
public interface ISerialisable
{
	int Serialise(byte[] buffer, int offset);
	int Deserialise(byte[] buffer, int offset);
}
