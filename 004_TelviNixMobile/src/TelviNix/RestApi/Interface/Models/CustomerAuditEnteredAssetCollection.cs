/*
 * Groups a customer audit's entries into tagged assets and not-scanned quantities counted by
 * product code.
 */
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditEnteredAssetCollection
    {
        /// <summary>
        /// Starts both lists empty so callers can add entries without a null check; the public
        /// setters can still replace them, null included.
        /// </summary>
        public CustomerAuditEnteredAssetCollection()
        {
            this.Tagged = new List<CustomerAuditEnteredAsset>();
            this.NotScanned = new List<CustomerAuditEnteredNotScannedAsset>();
        }

        public List<CustomerAuditEnteredAsset> Tagged { get; set; }

        public List<CustomerAuditEnteredNotScannedAsset> NotScanned { get; set; }
    }
}
