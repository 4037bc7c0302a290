using System.Globalization;

/// <summary>
/// How amounts of cash money are shown.
/// </summary>
public static class CashMoneyExtensions
{
	public static string ToCashMoneyDisplay(this float amount)
	{
		return "$" + amount.ToString("N0", CultureInfo.InvariantCulture);
	}
}
