// Stand-in of the TinyIoC container (outside code, not served as a package): the members that the parts call.
namespace TinyIoC
{
    /// <summary>
    /// A dictionary whose reads and writes may come from several threads at once.
    /// </summary>
    public class SafeDictionary<TKey, TValue>
    {
        private readonly object padlock = new object();
        private readonly Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            set
            {
                lock (this.padlock)
                {
                    this.dictionary[key] = value;
                }
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (this.padlock)
            {
                return this.dictionary.TryGetValue(key, out value);
            }
        }
    }
}
