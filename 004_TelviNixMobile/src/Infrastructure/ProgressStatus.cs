/*
 * Tracks an operation's outcome and position. It starts as successful with no error, and
 * ReportProgress passes (current, total) to the callback, doing nothing when none is set.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class ProgressStatus
    {
        public ProgressStatus()
        {
            Success = true;
            ErrorType = SyncErrorType.None;
        }
        public bool Success { get; set; }
        public SyncErrorType ErrorType { get; set; }
        public int TotalItems { get; set; }
        public int CurrentItem { get; set; }

        public Action<int, int> ProgressCallBack { get; set; }

        public void ReportProgress()
        {
            ProgressCallBack?.Invoke(CurrentItem, TotalItems);
        }
    }
}
