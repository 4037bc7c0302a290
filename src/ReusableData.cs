/// <summary>
/// Shared helpers that the UI calls on every refresh.
/// </summary>
public static class ReusableData
{
	public static string FormatString(string format, params object[] args)
	{
		return string.Format(format, args);
	}
}
