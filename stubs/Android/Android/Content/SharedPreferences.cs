// Stand-in for Android's shared preferences (ISharedPreferences, ISharedPreferencesEditor): named
// key/value stores that the app writes and reads back. As on a device, each store is kept in
// shared_prefs/NAME.xml under the app's data folder, so values outlive the process.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
    public partial interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        long GetLong(string key, long defValue);
        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
        void Apply();
    }

    internal sealed class SharedPreferences : ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Stores = new Dictionary<string, SharedPreferences>();
        private readonly object gate = new object();
        private readonly Dictionary<string, object> values;
        private readonly string path;

        private SharedPreferences(string path)
        {
            this.path = path;
            values = Load(path);
        }

        public static SharedPreferences Get(string name)
        {
            lock (Stores)
            {
                if (!Stores.TryGetValue(name, out var store))
                {
                    var file = Path.Combine(ActivityThread.Package.DataDirectory, "shared_prefs", name + ".xml");
                    Stores[name] = store = new SharedPreferences(file);
                }

                return store;
            }
        }

        private T Read<T>(string key, T defValue)
        {
            lock (gate)
            {
                if (!values.TryGetValue(key, out var value) || value == null)
                {
                    return defValue;
                }

                // As on Android, reading a key under another type than it was written fails.
                if (value is not T typed)
                {
                    throw new Java.Lang.ClassCastException($"{key} holds a {value.GetType().Name}, not a {typeof(T).Name}");
                }

                return typed;
            }
        }

        public string GetString(string key, string defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private void Write(Dictionary<string, object> changes, HashSet<string> removals)
        {
            lock (gate)
            {
                foreach (var key in removals)
                {
                    values.Remove(key);
                }

                foreach (var change in changes)
                {
                    values[change.Key] = change.Value;
                }

                Save();
            }
        }

        private void Save()
        {
            var map = new XElement("map");
            foreach (var pair in values)
            {
                switch (pair.Value)
                {
                    case string text:
                        map.Add(new XElement("string", new XAttribute("name", pair.Key), text));
                        break;
                    case long number:
                        map.Add(new XElement("long", new XAttribute("name", pair.Key), new XAttribute("value", number)));
                        break;
                }
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(map).Save(path);
        }

        private static Dictionary<string, object> Load(string path)
        {
            var result = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return result;
            }

            foreach (var element in XDocument.Load(path).Root.Elements())
            {
                var name = (string)element.Attribute("name");
                var value = (string)element.Attribute("value");
                result[name] = element.Name.LocalName switch
                {
                    "string" => element.Value,
                    "long" => long.Parse(value, CultureInfo.InvariantCulture),
                    _ => element.Value
                };
            }

            return result;
        }

        private sealed class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences owner;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private readonly HashSet<string> removals = new HashSet<string>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                // A null value removes the key, as on Android.
                if (value == null)
                {
                    return Remove(key);
                }

                removals.Remove(key);
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removals.Add(key);
                return this;
            }

            public bool Commit()
            {
                owner.Write(changes, removals);
                return true;
            }

            public void Apply() => Commit();
        }
    }
}
