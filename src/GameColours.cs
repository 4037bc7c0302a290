using UnityEngine;

/// <summary>
/// Colours the UI shares.
/// </summary>
public class GameColours : BaseMonoBehaviour
{
	/// <summary>
	/// A rate raised by a monument.
	/// </summary>
	public Color MONUMENT_BOOST = new Color(1f, 0.8f, 0.2f);

	/// <summary>
	/// The colour ranges painted flora and rocks take their colours from.
	/// </summary>
	public System.Collections.Generic.Dictionary<ColourRangeID, ColourRange> floraColourDict = new System.Collections.Generic.Dictionary<ColourRangeID, ColourRange>
	{
		{ ColourRangeID.GREEN, new ColourRange { id = ColourRangeID.GREEN, minCol = new Color(0.1f, 0.4f, 0.1f), maxCol = new Color(0.4f, 0.8f, 0.3f) } },
		{ ColourRangeID.SNOW, new ColourRange { id = ColourRangeID.SNOW, minCol = new Color(0.8f, 0.85f, 0.9f), maxCol = new Color(1f, 1f, 1f) } },
	};
	public System.Collections.Generic.Dictionary<ColourRangeID, ColourRange> rocksColourDict = new System.Collections.Generic.Dictionary<ColourRangeID, ColourRange>
	{
		{ ColourRangeID.GREY, new ColourRange { id = ColourRangeID.GREY, minCol = new Color(0.3f, 0.3f, 0.3f), maxCol = new Color(0.6f, 0.6f, 0.6f) } },
		{ ColourRangeID.SNOW, new ColourRange { id = ColourRangeID.SNOW, minCol = new Color(0.8f, 0.85f, 0.9f), maxCol = new Color(1f, 1f, 1f) } },
	};
}
