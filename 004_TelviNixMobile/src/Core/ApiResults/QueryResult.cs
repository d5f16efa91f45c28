/*
 * Generic result base: a total row count plus an optional list of rows.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public abstract class QueryResult<T>
{
    public int TotalRows { get; set; }
    public List<T>? Rows { get; set; }
}
