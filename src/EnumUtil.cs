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
}
