/// <summary>
/// Formats numbers for the store's prices and scores.
/// </summary>
public static class DoubleExtensions
{
    private static readonly string[] units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Below 1000 the number as it is ("116"); above that one decimal at most with K, M, B or T
    /// ("1.5K", "1M").
    /// </summary>
    public static string ToHumanReadableString(this double value)
    {
        int unit = 0;
        while (value >= 1000d && unit < units.Length - 1)
        {
            value /= 1000d;
            unit++;
        }
        return value.ToString("0.#") + units[unit];
    }
}
