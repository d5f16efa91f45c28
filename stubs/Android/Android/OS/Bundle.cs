// Stand-in for Android.OS.Bundle: a string-keyed map of values that the app puts and reads back.
using System.Collections.Generic;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
            {
                foreach (var pair in other.values)
                {
                    values[pair.Key] = pair.Value;
                }
            }
        }

        public ICollection<string> KeySet() => new List<string>(values.Keys);

        internal void PutValue(string key, object value) => values[key] = value;

        internal object GetValue(string key) => key != null && values.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// Returns the value as a Java object: strings and numbers come back boxed in their Java types.
        /// </summary>
        public Java.Lang.Object Get(string key) => JavaValues.ToJava(GetValue(key));

        public void PutString(string key, string value) => PutValue(key, value);
        public string GetString(string key) => GetValue(key) as string;
        public IList<string> GetStringArrayList(string key) => GetValue(key) as IList<string>;

        public override string ToString() => "Bundle[" + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)) + "]";
    }

    /// <summary>
    /// Marks objects that can travel in a Bundle or an Intent.
    /// </summary>
    public partial interface IParcelable
    {
    }

    /// <summary>
    /// Boxes .NET values into the Java types that Bundle.Get hands back.
    /// </summary>
    internal static class JavaValues
    {
        public static Java.Lang.Object ToJava(object value) => value switch
        {
            null => null,
            Java.Lang.Object javaObject => javaObject,
            string text => new Java.Lang.String(text),
            int number => new Java.Lang.Integer(number),
            _ => new Java.Lang.String(value.ToString())
        };
    }
}
