namespace TelviNix.Mobile.Extensions;

public static class NullableExtensions
{
    /// <summary>
    /// Counterpart of HasValue so null checks read positively at call sites.
    /// </summary>
    public static bool DoesNotHaveValue<T>(this T? nullable) where T : struct => !nullable.HasValue;
}
