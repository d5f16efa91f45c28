/*
 * Wraps a single FillDetailMessage.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class FillActionDetail
    {
        public FillDetailMessage FillDetailMessage { get; set; }
    }
}
