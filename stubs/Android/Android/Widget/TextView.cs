// Stand-in for Android.Widget.TextView, EditText and Button: views that show text. They keep the text,
// hint, colour, typeface and input settings the app gives them, raise the text-change events whenever
// the text changes, and (EditText) pass typed or set text through the input filters first.
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public partial class TextView : View
    {
        private SpannableStringBuilder buffer = new SpannableStringBuilder();
        private IInputFilter[] filters = new IInputFilter[0];

        public TextView(Context context)
            : this(context, null)
        {
        }

        public TextView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            TextColors = ColorStateList.ValueOf(Color.Black);
            if (attrs != null)
            {
                var resources = context.Resources;
                var text = attrs.GetAttributeValue(AndroidNamespace, "text");
                if (text != null)
                {
                    Text = resources.Resolve(text);
                }

                var hint = attrs.GetAttributeValue(AndroidNamespace, "hint");
                if (hint != null)
                {
                    Hint = resources.Resolve(hint);
                }

                var textColor = resources.Resolve(attrs.GetAttributeValue(AndroidNamespace, "textColor"));
                if (textColor != null && textColor.StartsWith("#"))
                {
                    SetTextColor(new Color(Android.Content.Res.Resources.ParseColor(textColor)));
                }
            }
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// The text shown; never null (empty when nothing is set).
        /// </summary>
        public string Text
        {
            get => buffer.ToString();
            set => SetText(value, BufferType.Normal);
        }

        public string Hint { get; set; }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        public IMovementMethod MovementMethod { get; set; }

        public ColorStateList TextColors { get; private set; }

        public Typeface Typeface { get; set; }

        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);

        public void SetTextColor(ColorStateList colors) => TextColors = colors ?? throw new NullPointerException();

        public void SetTypeface(Typeface typeface, TypefaceStyle style) => Typeface = typeface;

        /// <summary>
        /// Applies the text colour of a TextAppearance style resource.
        /// </summary>
        public void SetTextAppearance(int resId)
        {
            var items = Context.Resources.StyleItems(resId);
            if (items.TryGetValue("android:textColor", out var color) && color != null && color.StartsWith("#"))
            {
                SetTextColor(new Color(Android.Content.Res.Resources.ParseColor(color)));
            }
        }

        public IInputFilter[] GetFilters() => filters;

        public void SetFilters(IInputFilter[] value) => filters = value ?? new IInputFilter[0];

        public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? string.Empty), type);

        /// <summary>
        /// Replaces the whole text, running the input filters on it and raising the change events.
        /// </summary>
        public void SetText(ICharSequence text, BufferType type)
        {
            text ??= new Java.Lang.String(string.Empty);
            foreach (var filter in filters)
            {
                var output = filter.FilterFormatted(text, 0, text.Length(), new SpannableString(string.Empty), 0, 0);
                if (output != null)
                {
                    text = output;
                }
            }

            buffer = new SpannableStringBuilder(text);
            TextChanged?.Invoke(this, new TextChangedEventArgs());
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        /// <summary>
        /// Adds text at the end, as typing at the end of the field does: the input filters see the
        /// typed text against the current text and may change or drop it.
        /// </summary>
        public void Append(string text)
        {
            ICharSequence typed = new Java.Lang.String(text ?? string.Empty);
            var start = buffer.Length();
            foreach (var filter in filters)
            {
                var output = filter.FilterFormatted(typed, 0, typed.Length(), buffer, start, start);
                if (output != null)
                {
                    typed = output;
                }
            }

            buffer.Append(typed);
            TextChanged?.Invoke(this, new TextChangedEventArgs());
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        public void SetSelection(int index)
        {
            if (index < 0 || index > buffer.Length())
            {
                throw new IndexOutOfBoundsException($"setSpan ({index} ... {index}) ends beyond length {buffer.Length()}");
            }
        }

        public enum BufferType
        {
            Normal,
            Spannable,
            Editable
        }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public partial class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }
    }
}
