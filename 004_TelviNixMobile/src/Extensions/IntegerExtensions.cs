using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TelviNix.Mobile.Extensions;

public static class IntegerExtensions
{
    public static bool IsNotInListOf(this int value, IList<int> sequence)
        => !sequence.Contains(value);

    /// <summary>
    /// Zero or a negative count runs the action no times.
    /// </summary>
    public static void RepeatAction(this int times, Action? action)
    {
        if (action == null)
        {
            return;
        }

        for (var i = 0; i < times; i++) action();
    }

    [SuppressMessage("ReSharper", "ConvertIfStatementToReturnStatement")]
    public static int ApplyMinimumAndMaximum(this int source, int minimum, int maximum)
    {
        if (source < minimum)
        {
            return minimum;
        }
        if (source > maximum)
        {
            return maximum;
        }
        return source;
    }

    /// <summary>
    /// Negative values count as zero and are replaced too.
    /// </summary>
    public static int OrIfZero(this int source, int alternateValue)
    {
        return source > 0 ? source : alternateValue;
    }
}
