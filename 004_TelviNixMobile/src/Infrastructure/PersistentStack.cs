using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Stack kept in a JSON file; every operation reloads from disk and every change writes back,
    /// so the file is always current.
    /// </summary>
    public class PersistentStack<T>
    {
        private readonly IPersistence persistence;
        private readonly string cachePath;
        private readonly string staticFileName;

        private Stack<T> stack;

        public PersistentStack(string folderName, string staticFileName)
        {
            persistence = IoC.Resolve<IPersistence>();
            cachePath = Path.Combine(IoC.Resolve<IFileSystem>().DataPath, folderName);
            this.staticFileName = staticFileName;
            // The folder is created only once; later constructions reuse it.
            if (persistence.DirectoryExists(cachePath))
            {
                return;
            }

            persistence.CreateDirectory(cachePath);
        }

        public bool None()
        {
            Load();
            return stack.None();
        }

        public void Push(T item)
        {
            Load();
            stack.Push(item);
            Store();
        }

        public T Pop()
        {
            Load();
            // Stack.Pop throws on an empty stack; call None first.
            var polled = stack.Pop();
            Store();
            return polled;
        }

        public void Clear()
        {
            // Clear works without a prior Load and overwrites the file with an empty stack.
            if (stack == null)
            {
                stack = new Stack<T>();
            }
            stack.Clear();
            Store();
        }

        private void Load()
        {
            string fileName = "{0}/{1}.json".FormatUsing(cachePath, staticFileName);
            if (File.Exists(fileName))
            {
                var text = persistence.ReadAllText(fileName);
                try
                {
                    //This can fail if we switch down versions and the app can no longer properly serialize the existing cache
                    // The file lists the items from the top down; pushing them bottom first keeps the
                    // top on top (a Stack read straight from the list would come back reversed).
                    var items = text.DeserializeToObject<List<T>>();
                    stack = items == null ? null : new Stack<T>(Enumerable.Reverse(items));
                }
                catch (Exception e)
                {
                    IoC.Resolve<ILogger>().Warn($"Exception loading file {fileName}: \r\n{e}'");
                    // An unreadable file is logged and then replaced with an empty stack below, so
                    // its entries are lost.
                    stack = null;
                }

                if (stack != null)
                {
                    //Only return if the deserialization worked
                    return;
                }
            }

            //Otherwise we will fall down here and create a new one
            stack = new Stack<T>();
            // Writes the empty stack so a missing or corrupt file becomes valid JSON.
            Store();
        }

        private void Store()
        {
            var filePath = "{0}/{1}.json".FormatUsing(cachePath, staticFileName);
            var serialized = stack.ToJson();
            persistence.WriteAllText(filePath, serialized);
        }
    }
}
