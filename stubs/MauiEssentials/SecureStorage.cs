// Stand-in for the Android implementation of MAUI Essentials' SecureStorage, which the net10.0
// Microsoft.Maui.Essentials package lacks: the values are kept in a file in the app's files folder
// on the host (no encryption; the host has no key store). Platform.Init installs it.
using System.Text.Json;
using Android.App;
using Microsoft.Maui.Storage;

    internal sealed class AppDataSecureStorage : ISecureStorage
    {
        private readonly object gate = new object();

        private static string Path => System.IO.Path.Combine(Application.Context.FilesDir.AbsolutePath, "secure_storage.json");

        public Task<string> GetAsync(string key)
        {
            lock (gate)
            {
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
            }
        }

        public Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }

            return Task.CompletedTask;
        }

        public bool Remove(string key)
        {
            lock (gate)
            {
                var values = Load();
                var removed = values.Remove(key);
                Save(values);
                return removed;
            }
        }

        public void RemoveAll()
        {
            lock (gate)
            {
                Save(new Dictionary<string, string>());
            }
        }

        private Dictionary<string, string> Load() =>
            File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();

        private void Save(Dictionary<string, string> values) => File.WriteAllText(Path, JsonSerializer.Serialize(values));
    }
