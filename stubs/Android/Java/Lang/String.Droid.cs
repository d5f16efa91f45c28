// Stand-in for java.lang.String as text: the members of ICharSequence, for the Android widgets.
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    public sealed partial class String : ICharSequence
    {
        public char CharAt(int index) => ToString()[index];

        public int Length() => ToString()?.Length ?? 0;

        public ICharSequence SubSequenceFormatted(int start, int end) => new String(ToString().Substring(start, end - start));

        public IEnumerator<char> GetEnumerator() => (ToString() ?? string.Empty).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
