/// <summary>
/// A serialisable object of one of several classes, told apart on the wire by its type byte;
/// SerialiseFactory creates the class back from that byte.
/// </summary>
public interface IExtSerialisable : ISerialisable
{
	byte byteTypeId { get; }
}
