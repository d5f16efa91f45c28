/*
 * Two outcomes a batch item can report: success or failure.
 */
namespace TelviNix.RestApi.Interface.Common
{
    public enum BatchItemStatus
    {
        Success,
        Failed,
    }
}
