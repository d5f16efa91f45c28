/*
 * Query parameters for paged reads; each ApiMember attribute gives ServiceStack the parameter's
 * query name and type.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// A mixin that adds Paging request semantics.
    /// </summary>
    public class PagedRequest
    {
        /// <summary>
        /// Nullable, so an omitted value stays distinct from an explicit false.
        /// </summary>
        [ApiMember(Name = "paging", ParameterType = "query", DataType = "boolean", Description = "Set to false to disable paging and retrieve all rows. Note that this may cause a long running request.")]
        public bool? Paging { get; set; }

        /// <summary>
        /// Pages count from 1; an omitted Page or PageSize stays at 0.
        /// </summary>
        [ApiMember(Name = "page", ParameterType = "query", DataType = "int", Description = "The page number to request, starting with page 1.")]
        public int Page { get; set; }

        [ApiMember(Name = "pageSize", ParameterType = "query", DataType = "int", Description = "The number of rows to request per page.")]
        public int PageSize { get; set; }
    }
}
