/*
 * Stores each item as its own JSON file in a folder under the app data path, with an "Invalid"
 * subfolder for files that fail to load. Add writes a new file, named either by a new GUID or by
 * the fixed name. Load reads every matching file and sets each item's StoredPath, which Update
 * needs in order to rewrite the same file. A file that cannot be deserialized is logged, reported
 * and moved into the Invalid folder. The constructor resolves its services through IoC, so the
 * container must be set up before any cache is created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using Console = System.Diagnostics.Debug;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure
{
    /// <typeparam name="T">The type of item being cached.</typeparam>
    public abstract class FileCache<T> where T : class, ICachable
    {
        private readonly string cachePath;
        private readonly string invalidItemPath;
        private readonly IPersistence persistence;
        private readonly string staticFileName;

        protected FileCache(string folderName, string staticFileName = null)
        {
            persistence = IoC.Resolve<IPersistence>();
            cachePath = Path.Combine(IoC.Resolve<IFileSystem>().DataPath, folderName);
            invalidItemPath = Path.Combine(cachePath, "Invalid");
            this.staticFileName = staticFileName;

            CreateDirectory(cachePath);
            CreateDirectory(invalidItemPath);
        }

        public void Add(T item)
        {
            // With a fixed file name, every Add overwrites the same file; without one, each Add
            // creates a new GUID-named file.
            var filePath = "{0}/{1}.json".FormatUsing(cachePath, GetFileName());
            Store(item, filePath);
        }

        public void Update(T item)
        {
            // StoredPath is set by Load and not by Add, so an item that was just added has to be
            // reloaded before it can be updated.
            if (item.StoredPath.DoesNotHaveValue())
                throw new Exception("Cannot update a cached item that has not been stored yet. Use the Add method instead.");

            Store(item, item.StoredPath);
        }

        private void Store(T item, string filePath)
        {
            var json = item.ToJson();
            persistence.WriteAllText(filePath, json);
        }

        public IEnumerable<T> Load()
        {
            // With a fixed name, only that one file is read; otherwise every .json file in the
            // folder is read.
            var fileName = staticFileName.HasValue() ? staticFileName + ".json" : "*.json";
            var files = persistence.GetFiles(cachePath, fileName);
            var items = new List<T>();

            foreach (var filePath in files)
            {
                var json = persistence.ReadAllText(filePath);

                // Empty files are skipped and stay where they are, rather than being moved to the
                // Invalid folder.
                if (json.DoesNotHaveValue())
                    continue;

                try
                {
                    var instance = json.DeserializeToObject<T>();
                    instance.StoredPath = filePath;

                    items.Add(instance);
                }
                catch (Exception exception)
                {
                    IoC.Resolve<ILogger>().Warn($"Exception loading file {filePath}:\r\n{exception}");
                    IoC.Resolve<IEventTracker>().TrackException(exception);
                    // Moving the bad file stops it from failing again on every later Load, and its
                    // raw text is kept for LoadInvalidItems.
                    MoveInvalidItem(filePath, json);
                }
            }

            return items;
        }

        public IEnumerable<InvalidItem> LoadInvalidItems()
        {
            return persistence.GetFiles(invalidItemPath, "*.json").Select(MapInvalidItem).ToList();
        }

        public void Delete(string path)
        {
            persistence.DeleteFileIfExists(path);
        }

        public void DeleteAll()
        {
            foreach (var file in persistence.GetFiles(cachePath, "*.json"))
            {
                Delete(file);
            }
        }

        /// <summary>
        /// Reads and deserializes every file on each call.
        /// </summary>
        public bool Any(Func<T, bool> predicate = null)
        {
            return predicate != null ? Load().Any(predicate) : Load().Any();
        }

        public bool HasInvalidItems()
        {
            return LoadInvalidItems().Any();
        }

        /// <param name="filePath">The path of the item to read.</param>
        /// <returns>A new invalid item.</returns>
        protected InvalidItem MapInvalidItem(string filePath)
        {
            return new InvalidItem { Data = persistence.ReadAllText(filePath), StoredPath = filePath };
        }

        private void CreateDirectory(string directory)
        {
            if (persistence.DirectoryExists(directory))
                return;

            persistence.CreateDirectory(directory);
        }

        private string GetFileName()
        {
            return staticFileName ?? Guid.NewGuid().ToString();
        }

        private void MoveInvalidItem(string path, string json)
        {
            var fileName = Path.GetFileName(path);
            var newPath = Path.Combine(invalidItemPath, fileName);

            // The copy is written before the original is deleted, so the content survives if the
            // write fails. The file keeps its name, so it overwrites any earlier invalid file with
            // the same name.
            persistence.WriteAllText(newPath, json);
            persistence.DeleteFile(path);
        }
    }
}
