/*
 * A customer entry whose MId is a ScannableValue, so it keeps how the value was entered.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class ScannableCustomerEntry
    {
        public int TId { get; set; }

        public ScannableValue MId { get; set; }
    }
}
