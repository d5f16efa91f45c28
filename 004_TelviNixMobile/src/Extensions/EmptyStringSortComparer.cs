using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Extensions
{
    /// <summary>
    /// Comparer that empty strings should go at the end of the list.
    /// (from http://stackoverflow.com/questions/1893372/sorting-strings-with-empty-at-end)
    /// Use this from an OrderByDescending to get reverse behavior.
    /// </summary>
    public class EmptyStringSortComparer : IComparer<string>
    {
        /// <summary>
        /// Returns a new instance on each access.
        /// </summary>
        public static EmptyStringSortComparer Instance
        {
            get { return new EmptyStringSortComparer(); }
        }

        public int Compare(string x, string y)
        {
            // Values with no content sort after any value that has content, and compare equal to
            // each other. Other values use ordinal order, which is case-sensitive.
            if (x.DoesNotHaveValue())
            {
                return y.DoesNotHaveValue() ? 0 : 1;
            }

            if (y.DoesNotHaveValue())
            {
                return -1;
            }

            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }
}
