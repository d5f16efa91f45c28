namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// Marks a request that carries a batch of items handled as one job.
    /// </summary>
    public interface IBatchRequest
    {
    }
}
