/*
 * A page of rows plus the total row count; Rows starts as an empty list.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Common
{
    public class QueryResult<T>
    {
        public QueryResult()
        {
            Rows = new List<T>();
        }

        public int TotalRows { get; set; }

        public List<T> Rows { get; set; }
    }
}
