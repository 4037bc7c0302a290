using UnityEngine;

/// <summary>
/// Comparisons of colours.
/// </summary>
public static class ColorExtensions
{
	/// <summary>
	/// Each channel of the colour lies from min to max.
	/// </summary>
	public static bool IsBetween(this Color col, Color min, Color max)
	{
		return col.r >= min.r && col.r <= max.r && col.g >= min.g && col.g <= max.g && col.b >= min.b && col.b <= max.b;
	}
}
