/*
 * Declares the ServiceStack request for POST /customers/merge. It carries the customer that
 * survives the merge, the list of customers to merge into it, and two flags that choose whether
 * rental asset agreements and customer-owned offsets are transferred. The call returns a
 * TAResponse.
 */
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
// ReSharper disable InconsistentNaming
// ReSharper disable CheckNamespace

namespace TelviNix.RestApi.Interface.Models
{
    #region Request

    /// <summary>
    /// MergeCustomers
    /// </summary>
    [Route("/customers/merge", "POST")]
    public class MergeCustomers : IReturn<TAResponse>
    {
        public MergeCustomers()
        {
            // Starts with an empty list so callers can add customers without a null check. The
            // public setter can still replace it with null.
            CustomersToMerge = new List<TelviNix.RestApi.Interface.Models.Request.CustomerRequestBasic>();
        }

        public TelviNix.RestApi.Interface.Models.Request.CustomerRequestBasic SurvivingCustomer { get; set; }
        public List<TelviNix.RestApi.Interface.Models.Request.CustomerRequestBasic> CustomersToMerge { get; set; }
        public bool TransferRentalAssetAgreements { get; set; }
        public bool TransferRentalCustomerOwnedOffsets { get; set; }
    }

    #endregion
}
