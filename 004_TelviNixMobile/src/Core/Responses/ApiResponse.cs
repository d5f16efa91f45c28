/*
 * Holds an API call's error state. The generic subclass adds a payload and can remap it while
 * copying the error fields unchanged.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Responses
{
    public class ApiResponse 
    {
        public bool IsInvalid { get; set; }

        public string? ErrorMsg { get; set; }

        public string? ErrorCode { get; set; }

        public bool HasSeverErrorMessage { get; set; }

        /// <summary>
        /// Returns the caller's message unless the server flagged its own message and ErrorMsg has
        /// a value.
        /// </summary>
        public string? ServerErrorOr(string? defaultErrorMessage) => HasSeverErrorMessage && ErrorMsg.HasValue() ? ErrorMsg : defaultErrorMessage;

        public bool IsResourceNotFound => ErrorCode == "ResourceNotFound";
    }

    public class ApiResponse<T> : ApiResponse where T : class
    {
        public T? Data { get; set; }

        /// <summary>
        /// mapData is called even when Data is null, so the mapper must accept null.
        /// </summary>
        public ApiResponse<TTarget> Map<TTarget>(Func<T, TTarget> mapData) where TTarget : class
        {
            return new ApiResponse<TTarget>
            {
                Data = mapData(Data!),
                ErrorCode = ErrorCode,
                ErrorMsg = ErrorMsg,
                IsInvalid = IsInvalid,
                HasSeverErrorMessage = HasSeverErrorMessage
            };
        }
    }
}
