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

        public int Size() => values.Count;

        public bool IsEmpty => values.Count == 0;

        public bool ContainsKey(string key) => key != null && values.ContainsKey(key);

        public ICollection<string> KeySet() => new List<string>(values.Keys);

        public void Remove(string key) => values.Remove(key);

        public void Clear() => values.Clear();

        public void PutAll(Bundle other)
        {
            foreach (var pair in other.values)
            {
                values[pair.Key] = pair.Value;
            }
        }

        internal void PutValue(string key, object value) => values[key] = value;

        internal object GetValue(string key) => key != null && values.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// Returns the value as a Java object: strings and numbers come back boxed in their Java types.
        /// </summary>
        public Java.Lang.Object Get(string key) => JavaValues.ToJava(GetValue(key));

        public void PutString(string key, string value) => PutValue(key, value);
        public string GetString(string key) => GetValue(key) as string;
        public string GetString(string key, string defaultValue) => GetValue(key) as string ?? defaultValue;

        public void PutInt(string key, int value) => PutValue(key, value);
        public int GetInt(string key) => GetInt(key, 0);
        public int GetInt(string key, int defaultValue) => GetValue(key) is int value ? value : defaultValue;

        public void PutLong(string key, long value) => PutValue(key, value);
        public long GetLong(string key) => GetLong(key, 0L);
        public long GetLong(string key, long defaultValue) => GetValue(key) is long value ? value : defaultValue;

        public void PutBoolean(string key, bool value) => PutValue(key, value);
        public bool GetBoolean(string key) => GetBoolean(key, false);
        public bool GetBoolean(string key, bool defaultValue) => GetValue(key) is bool value ? value : defaultValue;

        public void PutDouble(string key, double value) => PutValue(key, value);
        public double GetDouble(string key) => GetValue(key) is double value ? value : 0d;

        public void PutFloat(string key, float value) => PutValue(key, value);
        public float GetFloat(string key) => GetValue(key) is float value ? value : 0f;

        public void PutStringArray(string key, string[] value) => PutValue(key, value);
        public string[] GetStringArray(string key) => GetValue(key) as string[];

        public void PutStringArrayList(string key, IList<string> value) => PutValue(key, value == null ? null : new List<string>(value));
        public IList<string> GetStringArrayList(string key) => GetValue(key) as IList<string>;

        public void PutIntArray(string key, int[] value) => PutValue(key, value);
        public int[] GetIntArray(string key) => GetValue(key) as int[];

        public void PutBundle(string key, Bundle value) => PutValue(key, value);
        public Bundle GetBundle(string key) => GetValue(key) as Bundle;

        public void PutParcelable(string key, IParcelable value) => PutValue(key, value);
        public Java.Lang.Object GetParcelable(string key) => GetValue(key) as Java.Lang.Object;

        public void PutSerializable(string key, Java.IO.ISerializable value) => PutValue(key, value);
        public Java.IO.ISerializable GetSerializable(string key) => GetValue(key) as Java.IO.ISerializable;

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
            long number => new Java.Lang.Long(number),
            bool flag => new Java.Lang.Boolean(flag),
            double number => new Java.Lang.Double(number),
            float number => new Java.Lang.Float(number),
            _ => new Java.Lang.String(value.ToString())
        };
    }
}
