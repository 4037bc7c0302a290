using System.Collections.Generic;

/// <summary>
/// Holds the tutorial's segments and steps through them; each step tells the listeners of
/// "tutorialSegmentAdvanced" the segment that ended and the one that begins (null before the first
/// and after the last).
/// </summary>
public class TutorialManager2
{
	public List<TutorialSegment> segments;
	public int currentSegmentIndex = -1;

	public TutorialManager2(List<TutorialSegment> segments)
	{
		this.segments = segments;
	}

	public TutorialSegment currentSegment => currentSegmentIndex >= 0 && currentSegmentIndex < segments.Count ? segments[currentSegmentIndex] : null;

	//---------------------------------------------------------------------------------------------------
	public void Advance()
	{
		if (currentSegmentIndex >= segments.Count)
		{
			return;
		}
		TutorialSegment prevSegment = currentSegment;
		currentSegmentIndex++;
		GameEventAggregator.Emit("tutorialSegmentAdvanced", prevSegment, currentSegment);
	}
}
