using System;
using System.Collections.Generic;

public static class EnumUtil
{
	/// <summary>
	/// Every value of the enum, in the order of their numbers.
	/// </summary>
	public static IEnumerable<T> GetValues<T>()
	{
		return (T[])Enum.GetValues(typeof(T));
	}

	/// <summary>
	/// The value change steps after this one, wrapping round at either end.
	/// </summary>
	public static T Change<T>(T value, int change)
	{
		T[] values = (T[])Enum.GetValues(typeof(T));
		int index = Array.IndexOf(values, value) + change;
		return values[((index % values.Length) + values.Length) % values.Length];
	}
}
