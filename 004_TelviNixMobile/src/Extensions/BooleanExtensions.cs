/*
 * Negates a boolean so that a check can read as value.IsFalse().
 */
namespace TelviNix.Mobile.Extensions
{
    public static class BooleanExtensions
    {
        public static bool IsFalse(this bool value)
        {
            return !value;
        }
    }
}
