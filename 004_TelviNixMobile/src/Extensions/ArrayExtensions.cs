/*
 * Array helpers that find the element just before a given one, test for null or empty, and run an
 * action only when an index is below the array length.
 */
using System;
using System.Linq;

namespace TelviNix.Mobile.Extensions
{
    public static class ArrayExtensions
    {
        public static T ElementBefore<T>(this T[] array, object element)
        {
            // Pairs each item with its index and takes the first one equal to element. First
            // throws when nothing matches, and a match at index 0 gives default(T).
            var position = array.Select((i, position) => new { Item = i, Position = position })
                .First(e => e.Item.Equals(element))
                .Position;

            if (position <= 0)
            {
                return default(T);
            }

            return array[position - 1];
        }

        public static bool HasNoContent<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }

        public static bool HasContent<T>(this T[] array)
        {
            return !array.HasNoContent();
        }

        public static void ExecuteIfElementExistsAt<T>(this T[] array, int index, Action logicToExecute)
        {
            if (array.Length > index)
            {
                logicToExecute();
            }
        }
    }
}
