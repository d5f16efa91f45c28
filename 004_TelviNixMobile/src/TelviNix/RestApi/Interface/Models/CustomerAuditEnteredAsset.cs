/*
 * Records one asset entered during a customer audit: the scanned tag, serial number, entry time,
 * position, an optional TId and the product code request for it.
 */
using System;
using System.Runtime.Serialization;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditEnteredAsset : IRecordCreationAssetWithTId, IRecordCreationAsset
    {
        public ScannableValue Tag { get; set; }

        public string SerialNumber { get; set; }

        public DateTime TimeEntered { get; set; }

        public Geolocation Geolocation { get; set; }

        /// <summary>
        /// Nullable, so an entry can be sent without a TId.
        /// </summary>
        [DataMember(Order = 2)]
        public int? TId { get; set; }

        public ProductCodeCreateRequest ProductCode { get; set; }
    }
}
