using ServiceStack;

namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// Plain reply of a command; errors come in ResponseStatus.
    /// </summary>
    public class TAResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
