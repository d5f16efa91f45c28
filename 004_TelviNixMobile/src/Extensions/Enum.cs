using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.Extensions;

public class Enum<T> where T : struct, IConvertible
{
    /// <summary>Returns an IEnumerable of all enum values for the specified Enum.</summary>
    /// <exception cref="ArgumentException">The specified type passed into AllItems is not supported.</exception>
    public static IEnumerable<T> AllItems
    {
        get
        {
            // The struct/IConvertible constraint still admits non-enum types, so the check runs at
            // runtime.
            if (!typeof(T).IsEnum) throw new ArgumentException("T must be an enumerated type");

            return Enum.GetValues(typeof(T)) as T[];
        }
    }
}
