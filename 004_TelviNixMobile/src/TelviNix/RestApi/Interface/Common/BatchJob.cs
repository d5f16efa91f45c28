namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// Reply to a batch request: the job that handles its items.
    /// </summary>
    public class BatchJob
    {
    }
}
