using System;

/// <summary>
/// One objective of a tutorial segment, shown through its dialogue; it tells its rows when it is
/// completed or uncompleted.
/// </summary>
public class GameObjective : ISerialisable
{
	public TutorialDialogueID dialogueId;
	public bool isComplete;

	public event Action onComplete;
	public event Action onUncomplete;

	/// <summary>
	/// Marks the objective done or not done; its rows hear of a change.
	/// </summary>
	public void SetComplete(bool isComplete)
	{
		if (this.isComplete == isComplete)
		{
			return;
		}
		this.isComplete = isComplete;
		(isComplete ? onComplete : onUncomplete)?.Invoke();
	}

	public int Serialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode(dialogueId, buffer, offset);
		return DataEncoder.Encode(isComplete, buffer, offset);
	}

	public int Deserialise(byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode(out dialogueId, buffer, offset);
		return DataEncoder.Decode(out isComplete, buffer, offset);
	}
}
