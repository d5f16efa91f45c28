/*
 * Posts a batch of CustomerBatchItem entries to /customers/batch and returns a BatchJob.
 */
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/batch", "POST")]
    public class CustomerBatch : BatchRequest<CustomerBatchItem>, IReturn<BatchJob>
    {
    }
}
