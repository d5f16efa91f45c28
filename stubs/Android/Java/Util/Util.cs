// Stand-in for the java.util classes the parts use: UUID, Locale, ArrayList, HashSet, EnumSet and Date.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    public sealed partial class UUID : Java.Lang.Object
    {
        private readonly Guid value;

        private UUID(Guid value)
        {
            this.value = value;
        }

        public static UUID FromString(string name)
        {
            if (!Guid.TryParse(name, out var value))
            {
                throw new Java.Lang.IllegalArgumentException("Invalid UUID string: " + name);
            }

            return new UUID(value);
        }

        public override bool Equals(object obj) => obj is UUID other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value.ToString("D");
    }

    public sealed partial class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        private readonly CultureInfo culture;

        private Locale(CultureInfo culture)
        {
            this.culture = culture;
        }

        /// <summary>
        /// The host's current culture, as the device's default locale.
        /// </summary>
        public static Locale Default => new Locale(CultureInfo.CurrentCulture);

        /// <summary>
        /// Java's form, language and country joined by an underscore, such as "en_US".
        /// </summary>
        public override string ToString() => culture.Name.Replace('-', '_');
    }

    public partial class ArrayList : Java.Lang.Object, Java.IO.ISerializable, IEnumerable
    {
        private readonly List<Java.Lang.Object> items = new List<Java.Lang.Object>();

        public ArrayList()
        {
        }

        protected ArrayList(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool Add(Java.Lang.Object item)
        {
            items.Add(item);
            return true;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class HashSet : Java.Lang.Object
    {
        protected HashSet(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// A set of values of one Java enum.
    /// </summary>
    public partial class EnumSet : Java.Lang.Object, IEnumerable
    {
        private readonly List<Java.Lang.Object> items = new List<Java.Lang.Object>();

        protected EnumSet(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private EnumSet()
        {
        }

        public static EnumSet Of(params Java.Lang.Object[] elements)
        {
            var set = new EnumSet();
            foreach (var element in elements)
            {
                if (!set.items.Contains(element))
                {
                    set.items.Add(element);
                }
            }

            return set;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Date : Java.Lang.Object
    {
        public Date(long milliseconds)
        {
            Time = milliseconds;
        }

        protected Date(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC.
        /// </summary>
        public long Time { get; set; }
    }
}

namespace Java.Util.Concurrent
{
    public sealed partial class TimeUnit : Java.Lang.Object
    {
        private readonly long millis;

        private TimeUnit(long millis)
        {
            this.millis = millis;
        }

        public static TimeUnit Seconds { get; } = new TimeUnit(1000);

        public static TimeUnit Minutes { get; } = new TimeUnit(60 * 1000);

        public long ToMillis(long duration) => duration * millis;
    }
}
