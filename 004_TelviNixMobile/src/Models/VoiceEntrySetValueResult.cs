namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the result of setting a Voice Entry field value.
    /// </summary>
    public class VoiceEntrySetValueResult
    {
        /// <summary>
        /// Creates a result with the given success flag and message.
        /// </summary>
        public VoiceEntrySetValueResult(bool isSuccess, string message)
        {
            // The properties stay settable after construction, so the result can be changed later.
            this.IsSuccess = isSuccess;
            this.Message = message;
        }

        /// <summary>
        /// True if the operation succeeded, false if it failed.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Message to display to user regarding the success or failure of the operation.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Convenience method for creating a Success instance.
        /// </summary>
        public static VoiceEntrySetValueResult Success()
        {
            // Success carries an empty message rather than null, so callers can show it without a
            // null check.
            return new VoiceEntrySetValueResult(true, string.Empty);
        }

        /// <summary>
        /// Convenience method for creating a Failure instance.
        /// </summary>
        public static VoiceEntrySetValueResult Failure(string message)
        {
            // The message is passed through unchanged and can be null.
            return new VoiceEntrySetValueResult(false, message);
        }
    }
}
