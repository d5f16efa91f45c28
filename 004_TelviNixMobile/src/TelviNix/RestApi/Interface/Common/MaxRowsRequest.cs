using ServiceStack;

namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// A mixin that adds MaxRows request semantics.
    /// </summary>
    public class MaxRowsRequest
    {
        /// <summary>
        /// Sent as the maxRows query parameter.
        /// </summary>
        [ApiMember(Name = "maxRows", ParameterType = "query", DataType = "int", Description = "The number of rows to request. Required.")]
        public int MaxRows { get; set; }
    }
}
