/*
 * Turns a StatusCode into a localized title and message for reporting a request failure. Success
 * codes leave both the title and the message null.
 */
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Responses
{
    public class ResponseErrorMessage
    {
        public string? Title { get; private set; }
        public string? Message { get; private set; }
        public StatusCode Status { get; private set; }

        public ResponseErrorMessage(StatusCode statusCode)
        {
            Status = statusCode;
            // IsSuccess casts the enum to its integer, so 200 through 299 count as success. This
            // matches HTTP success only where StatusCode members carry HTTP numeric values.
            if (statusCode.IsSuccess()) return;

            Title = LocalizableStrings.NetworkErrorTitle;
            switch (statusCode)
            {
                case StatusCode.BadRequest:
                    Message = LocalizableStrings.BadRequestMessage;
                    break;
                case StatusCode.NotAuthorized:
                    Message = LocalizableStrings.NotAuthorizedMessage;
                    break;
                case StatusCode.ServerError:
                    Message = LocalizableStrings.ServerErrorMessage;
                    break;
                case StatusCode.ServerUnavailable:
                    Message = LocalizableStrings.ServerUnavailableMessage;
                    break;
                // Any failing code not listed above, such as a value of 404, gets the generic
                // other-request message.
                default:
                    Message = LocalizableStrings.OtherRequestErrorMessage;
                    break;
            }
        }
    }

    public static class StatusCodeExtensions
    {
        public static bool IsSuccess(this StatusCode statusCode) => IsSuccess((int)statusCode);

        private static bool IsSuccess(int statusCodeValue) => statusCodeValue >= 200 && statusCodeValue < 300;
    }
}
