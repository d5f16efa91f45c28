using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelviNix.Mobile.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Returns false for a null sequence instead of throwing, so callers can skip a separate null
    /// check.
    /// </summary>
    public static bool AnySafe<T>(this IEnumerable<T> list)
        => list != null && list.Any();

    /// <summary>
    /// Treats null the same as empty, so a missing list counts as having no items.
    /// </summary>
    public static bool None<T>(this IEnumerable<T>? list)
        => list == null || !list.Any();

    /// <summary>
    /// True when the list is null or no item matches the predicate.
    /// </summary>
    public static bool None<T>(this IEnumerable<T>? list, Func<T, bool> predicate)
        => list == null || !list.Any(predicate);

    //  Each iterator
    public static void Each<T>(this IEnumerable<T> enumerable, Action<T> action)
    {
        foreach (var item in enumerable)
        {
            action(item);
        }
    }

    /// <summary>
    /// Awaits each call before starting the next, so the items are handled one at a time, in order.
    /// </summary>
    public static async Task Each<T>(this IEnumerable<T> enumerable, Func<T, Task> func)
    {
        foreach (var item in enumerable)
        {
            await func(item);
        }
    }

    //  Cloning and combining
    public static List<T> ConcatMany<T>(this IEnumerable<T> first, params IEnumerable<T>[] additional)
    {
        // Always returns a new list, so the inputs are never modified.
        var result = new List<T>(first);

        foreach (var enumerable in additional)
            result.AddRange(enumerable);

        return result;
    }

    public static bool HasItems<T>(this IEnumerable<T>? value)
        => value != null && value.Any();

    /// <summary>
    /// Count() may walk the whole sequence, and a lazy one is run again on each call.
    /// </summary>
    public static bool HasMultipleItems<T>(this IEnumerable<T>? value)
        => value != null && value.Count() > 1;

    public static bool HasSingleItem<T>(this IEnumerable<T>? value)
        => value != null && value.Count() == 1;

    // convenience method for Linq Contains With all the convoluted method calling hidden in here
    public static bool DoesNotContain<T>(this IEnumerable<T> sequence, T value)
        => !sequence.Contains(value);

    /// <summary>
    /// Calls Equals on each candidate, so a null entry in possibleValues throws.
    /// </summary>
    public static bool In<T>(this T value, params T[] possibleValues)
        => possibleValues.Any(v => v.Equals(value));

    public static bool NotIn<T>(this T value, params T[] disallowedValues)
        => disallowedValues.None(v => v.Equals(value));

    /// <summary>
    /// Enumerates the sequence once and keeps source order within each partition.
    /// </summary>
    public static (List<T> TruePartition, List<T> FalsePartition) Partition<T>(this IEnumerable<T> sequence, Func<T, bool> predicate)
    {
        List<T>? truePartition = new();
        List<T>? falsePartition = new();

        foreach (T? item in sequence)
            if (predicate(item))
                truePartition.Add(item);
            else
                falsePartition.Add(item);

        return (truePartition, falsePartition);
    }
}
