using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TelviNix.Mobile.Extensions;

public static class GenericExtensions
{
    [DebuggerStepThrough]
    public static T? CastAs<T>(this object value)
        => (T?)value;

    /// <summary>
    /// Runs the transform only for a non-null reference, otherwise returns defaultValue.
    /// </summary>
    public static TResult NullOr<TValue, TResult>(this TValue? value, Func<TValue, TResult> transform, TResult defaultValue = default!)
        where TValue : class
    {
        return value != null ? transform(value) : defaultValue;
    }

    public static TResult NullOr<TValue, TResult>(this TValue? value, Func<TValue, TResult> transform, TResult defaultValue = default!)
        where TValue : struct, Enum
    {
        return value.HasValue ? transform(value.Value) : defaultValue;
    }

    public static TResult NullOr<TResult>(this int? value, Func<int, TResult> transform, TResult defaultValue = default!)
    {
        return value.DoesNotHaveValue() ? defaultValue : transform(value!.Value);
    }

    public static TResult NullOr<TResult>(this decimal? value, Func<decimal, TResult> transform, TResult defaultValue = default!)
    {
        return value.DoesNotHaveValue() ? defaultValue : transform(value!.Value);
    }

    /// <summary>
    /// A null string gets the default; the string check comes from another class.
    /// </summary>
    public static TResult NullOr<TResult>(this string value, Func<string, TResult> transform, TResult defaultValue = default!)
    {
        return value.DoesNotHaveValue() ? defaultValue : transform(value);
    }

    /// <summary>
    /// Useful for when you want to pass off more general objects and would like your controller to
    /// attempt to use them as a specific interface type. This will apply functionality
    /// of the interface to the action only if the source implements the interface, keeping the controller
    /// unaware if it has been initialized correctly.
    /// </summary>
    /// <typeparam name="TInterface">An interface or Type that is usable with the "as" keyword.</typeparam>
    /// <param name="source">The object desired to be cast as the interface. Should be nullible if not interface requirements should be enforced.</param>
    /// <param name="action">The functionality to apply to the source object if it implements the interface.</param>
    public static void ApplyIfImplements<TInterface>(this object source, Action<TInterface> action)
    {
        // A null source fails the type test, so the action is not called.
        if (source is TInterface)
        {
            TInterface typedObject = (TInterface)source;
            action(typedObject);
        }
    }

    public static void WhenNotNull<TValue>(this TValue? value, Action<TValue> transform)
    {
        if (value != null)
            transform(value);
    }

    public static IEnumerable<T> AsEnumerable<T>(this T? source)
    {
        if (source != null)
        {
            // Wraps a non-null value in a one-element sequence; null gives an empty one.
            IEnumerable<T> result = new[] { source };
            return result;
        }
        return Enumerable.Empty<T>();
    }

    public static List<T> AsList<T>(this T? source)
    {
        // Unlike AsEnumerable, a null source still yields a one-element list holding null.
        return new List<T> { source! };
    }

    public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T>? source)
    {
        return source ?? Enumerable.Empty<T>();
    }
    /// <summary>
    /// Quietly does nothing when either argument is null.
    /// </summary>
    public static void AddRangeSafe<T>(this List<T>? items, IEnumerable<T>? itemsToAdd)
    {
        if (items == null || itemsToAdd == null)
        {
            return;
        }
        items.AddRange(itemsToAdd);
    }
}
