// Stand-in for java.lang.CharSequence (ICharSequence): readable text, which Java strings and the
// styled text of Android.Text are.
using System.Collections.Generic;

namespace Java.Lang
{
    public partial interface ICharSequence : IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }
}
