using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Extensions;

public static class ListExtensions
{
    public static void Head<T>(this IList list, T item)
    {
        list.Insert(0, item);
    }

    public static int LastIndex<T>(this List<T> list)
    {
        return list.Count - 1;
    }

    /// <summary>
    /// Adds the created item to the list, so later calls return that same item.
    /// </summary>
    public static T FirstOrNew<T>(this List<T> list, Func<T> createFunc)
    {
        if (list.None())
        {
            T? item = createFunc();
            list.Add(item);
        }

        return list.First();
    }

    /// <summary>
    /// Two nulls count as equal; exactly one null does not.
    /// </summary>
    public static bool ContainsAllExclusive<T>(this List<T>? list, IEnumerable<T>? other)
    {
        if (list == null && other == null)
        {
            return true;
        }
        if (list == null || other == null)
        {
            return false;
        }
        T[]? items = other.ToArray();
        // Compares counts and membership only, so duplicates can match. For example [1,1,2] and
        // [1,2,2] compare as equal.
        return list.Count == items.Count() && items.All(list.Contains);
    }
}
