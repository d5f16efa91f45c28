/*
 * Adds a single-match lookup for sequences of value types.
 */
namespace TelviNix.Mobile.UI.Droid.Widgets
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class StructExtensions
	{
		public static Nullable<T> StructSingleOrDefault<T>(this IEnumerable<T> items, Func<T, bool> predicate) where T : struct
		{
			// Casting to Nullable makes no match return null rather than default(T).
			return items.Where(predicate).Cast<Nullable<T>>().SingleOrDefault();
		}
	}
}
