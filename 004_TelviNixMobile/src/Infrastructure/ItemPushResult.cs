/*
 * Outcome of a push: whether it worked, how many items, which error.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class ItemPushResult
    {
        public bool Success { get; set; }
        public int ItemCount { get; set; }
        public SyncErrorType ErrorType { get; set; }
    }
}
