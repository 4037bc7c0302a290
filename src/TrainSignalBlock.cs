/// <summary>
/// A stretch of track that one train at a time may enter.
/// </summary>
public class TrainSignalBlock
{
	public int uid;
}
