// Stand-in for Android.Text: styled text (ISpanned, SpannableString, SpannableStringBuilder, Html),
// input filters (IInputFilter), input types and the text-change event arguments of TextView.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public partial interface ISpanned : ICharSequence
    {
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }

    /// <summary>
    /// Text that can carry spans over ranges of it; the base of SpannableString and SpannableStringBuilder.
    /// </summary>
    public abstract partial class SpannableStringInternal : Java.Lang.Object, ISpanned
    {
        private readonly List<(Java.Lang.Object What, int Start, int End)> spans = new List<(Java.Lang.Object What, int Start, int End)>();

        protected SpannableStringInternal(string text)
        {
            Builder = new System.Text.StringBuilder(text ?? string.Empty);
        }

        internal System.Text.StringBuilder Builder { get; }

        public char CharAt(int index) => Builder[index];

        public int Length() => Builder.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(Builder.ToString(start, end - start));

        public IEnumerator<char> GetEnumerator() => Builder.ToString().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => Builder.ToString();

        /// <summary>
        /// Checks the range and keeps the span (setting it again moves it); the host draws no text,
        /// so the span itself has no effect.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Builder.Length || start > end)
            {
                throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {Builder.Length}");
            }

            RemoveSpan(what);
            spans.Add((what, start, end));
        }

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => ReferenceEquals(s.What, what));

        /// <summary>
        /// The spans of the given kind that touch the range, in the order they were set; as on
        /// Android, a span that only borders a non-empty range is left out unless one of them is
        /// empty.
        /// </summary>
        public Java.Lang.Object[] GetSpans(int queryStart, int queryEnd, Java.Lang.Class kind) =>
            spans.Where(s => kind.IsInstance(s.What) && s.Start <= queryEnd && s.End >= queryStart
                    && (s.Start == s.End || queryStart == queryEnd || (s.Start != queryEnd && s.End != queryStart)))
                .Select(s => s.What)
                .ToArray();
    }

    public partial class SpannableString : SpannableStringInternal
    {
        public SpannableString(ICharSequence source)
            : base(source?.ToString())
        {
        }

        public SpannableString(string source)
            : base(source)
        {
        }
    }

    public partial class SpannableStringBuilder : SpannableStringInternal
    {
        public SpannableStringBuilder()
            : base(string.Empty)
        {
        }

        public SpannableStringBuilder(ICharSequence source)
            : base(source?.ToString())
        {
        }

        public SpannableStringBuilder(string source)
            : base(source)
        {
        }

        public SpannableStringBuilder Replace(int st, int en, ICharSequence text)
        {
            Builder.Remove(st, en - st).Insert(st, text?.ToString() ?? string.Empty);
            return this;
        }

        public SpannableStringBuilder Delete(int st, int en) => Replace(st, en, null);

        public SpannableStringBuilder Append(ICharSequence text) => Replace(Length(), Length(), text);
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
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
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

    /// <summary>
    /// A link's span, which a click opens as its URL (on Android, Html.FromHtml puts one on each link;
    /// this stand-in's FromHtml puts none).
    /// </summary>
    public partial class URLSpan : ClickableSpan
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        public override void OnClick(Android.Views.View widget) =>
            widget.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL)));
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
