/// <summary>
/// Helpers for enum types.
/// </summary>
public static class EnumExtension
{
    /// <summary>
    /// Any one value of T, chosen at random.
    /// </summary>
    public static T Random<T>() where T : struct
    {
        return ((T[])System.Enum.GetValues(typeof(T))).GetRandom();
    }
}
