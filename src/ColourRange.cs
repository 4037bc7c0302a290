using UnityEngine;

/// <summary>
/// A named range of colours that painted flora takes its colour from.
/// </summary>
public class ColourRange
{
	public ColourRangeID id;
	public Color minCol;
	public Color maxCol;
}
