using System.Collections.Generic;

/// <summary>
/// Collections written out for the log.
/// </summary>
public static class ListExtensions
{
	/// <summary>
	/// The items between brackets, separated by commas: "[a, b]"; "null" for no collection.
	/// </summary>
	public static string PrintList<T>(this IEnumerable<T> list)
	{
		return list == null ? "null" : "[" + string.Join(", ", list) + "]";
	}
}
