/*
 * Counts assets of one line that were not scanned individually, split into expected, found on the
 * server and found on the current action. From these counts it derives missing, found and surprise
 * quantities. Subtracted results are clamped so they never go below 0.
 */
using System;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class AuditLineItemNotScannedAsset : IAuditLineItemAsset
    {
        public int ExpectedQuantity { get; set; }

        public int QuantityFoundOnServer { get; set; }

        public int QuantityFoundOnAction { get; set; }

        /// <summary>
        /// With 3 expected and 5 found on the server, the surprise count is 2; if fewer are found
        /// on the server than expected, it is 0.
        /// </summary>
        public int SurpriseFindQuantityFromServer => Math.Max(QuantityFoundOnServer - ExpectedQuantity, 0);

        [JsonIgnore]
        public int MissingQuantity { get { return Math.Max(ExpectedQuantity - QuantityFoundOnServer - QuantityFoundOnAction, 0); } }

        [JsonIgnore]
        public int FoundQuantity { get { return QuantityFoundOnAction + QuantityFoundOnServer; } }

        /// <summary>
        /// True only when more were found than expected and at least one of those found was entered
        /// on this action.
        /// </summary>
        [JsonIgnore]
        public bool IncludesUnexpectedNotScannedAssetsOnAction => FoundQuantity > ExpectedQuantity && QuantityFoundOnAction > 0;

        /// <summary>
        /// A count of not-scanned assets has no single asset to pick.
        /// </summary>
        [JsonIgnore]
        public bool IsSelectable => false;
    }
}
