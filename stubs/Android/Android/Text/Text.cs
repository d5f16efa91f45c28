// Stand-in for Android.Text: styled text (ISpanned, SpannableString, SpannableStringBuilder, Html),
// editable text with input filters (IEditable, IInputFilter), input types and the text-change event
// arguments of TextView.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public partial interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object what);
        int GetSpanEnd(Java.Lang.Object what);
    }

    public partial interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public partial interface IEditable : ISpannable
    {
        IEditable Replace(int st, int en, ICharSequence text);
        IEditable Insert(int where, ICharSequence text);
        IEditable Delete(int st, int en);
        IEditable Append(ICharSequence text);
        void Clear();
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }

    /// <summary>
    /// Text with spans over ranges of it; the base of SpannableString and SpannableStringBuilder.
    /// </summary>
    public abstract partial class SpannableStringInternal : Java.Lang.Object, ISpannable
    {
        private readonly List<(Java.Lang.Object what, int start, int end)> spans = new List<(Java.Lang.Object, int, int)>();

        protected SpannableStringInternal(string text, ICharSequence source)
        {
            Builder = new System.Text.StringBuilder(text ?? string.Empty);
            if (source is SpannableStringInternal spanned)
            {
                spans.AddRange(spanned.spans);
            }
        }

        internal System.Text.StringBuilder Builder { get; }

        public char CharAt(int index) => Builder[index];

        public int Length() => Builder.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(Builder.ToString(start, end - start));

        public IEnumerator<char> GetEnumerator() => Builder.ToString().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Builder.ToString();

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Builder.Length || start > end)
            {
                throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {Builder.Length}");
            }

            RemoveSpan(what);
            spans.Add((what, start, end));
        }

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.what == what);

        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) =>
            spans.Where(s => s.start <= end && s.end >= start && (type == null || type.IsInstance(s.what))).Select(s => s.what).ToArray();

        public int GetSpanStart(Java.Lang.Object what) => spans.Where(s => s.what == what).Select(s => s.start).DefaultIfEmpty(-1).First();

        public int GetSpanEnd(Java.Lang.Object what) => spans.Where(s => s.what == what).Select(s => s.end).DefaultIfEmpty(-1).First();

        /// <summary>
        /// Replaces a range and moves the spans after it, as an edit of the text does.
        /// </summary>
        protected void ReplaceRange(int start, int end, string text)
        {
            Builder.Remove(start, end - start).Insert(start, text);
            var shift = text.Length - (end - start);
            for (var i = spans.Count - 1; i >= 0; i--)
            {
                var span = spans[i];
                if (span.start >= end)
                {
                    spans[i] = (span.what, span.start + shift, span.end + shift);
                }
                else if (span.end > start)
                {
                    spans.RemoveAt(i);
                }
            }
        }
    }

    public partial class SpannableString : SpannableStringInternal
    {
        public SpannableString(ICharSequence source)
            : base(source?.ToString(), source)
        {
        }

        public SpannableString(string source)
            : base(source, null)
        {
        }
    }

    public partial class SpannableStringBuilder : SpannableStringInternal, IEditable
    {
        public SpannableStringBuilder()
            : base(string.Empty, null)
        {
        }

        public SpannableStringBuilder(ICharSequence source)
            : base(source?.ToString(), source)
        {
        }

        public SpannableStringBuilder(string source)
            : base(source, null)
        {
        }

        public IEditable Replace(int st, int en, ICharSequence text)
        {
            ReplaceRange(st, en, text?.ToString() ?? string.Empty);
            return this;
        }

        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);

        public IEditable Delete(int st, int en) => Replace(st, en, null);

        public IEditable Append(ICharSequence text) => Replace(Length(), Length(), text);

        public void Clear() => Replace(0, Length(), null);
    }

    /// <summary>
    /// Accepts or changes text before it enters an editable field.
    /// </summary>
    public partial interface IInputFilter
    {
        /// <summary>
        /// Returns the text to put in place of source[start..end), or null to accept it as it is.
        /// </summary>
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        NumberFlagDecimal = 0x2000,
        TextFlagCapCharacters = 0x1000,
        TextVariationPassword = 0x80,
        TextVariationVisiblePassword = 0x90,
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
    }

    /// <summary>
    /// Turns simple HTML into text: line breaks and paragraphs become new lines, tags are dropped and
    /// entities are decoded.
    /// </summary>
    public static partial class Html
    {
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? string.Empty, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]+>", string.Empty);
            return new SpannableString(System.Net.WebUtility.HtmlDecode(text));
        }
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    /// <summary>
    /// A span that reacts to a click on the text it covers.
    /// </summary>
    public abstract partial class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick(Android.Views.View widget);
    }
}

namespace Android.Text.Method
{
    public partial interface IMovementMethod
    {
    }

    /// <summary>
    /// Lets a TextView pass clicks on its text to the ClickableSpans there.
    /// </summary>
    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        private static LinkMovementMethod instance;

        public static IMovementMethod Instance => instance ??= new LinkMovementMethod();
    }
}

namespace Android.Text
{
    /// <summary>
    /// Keeps the text within a maximum length: typed text beyond it is cut.
    /// </summary>
    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        private readonly int max;

        public InputFilterLengthFilter(int max)
        {
            this.max = max;
        }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
            {
                return new Java.Lang.String(string.Empty);
            }

            return keep >= end - start ? null : source.SubSequenceFormatted(start, start + keep);
        }
    }
}
