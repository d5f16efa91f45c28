/*
 * Summarizes one product's audit totals: quantities expected, on the server, missing and entered
 * on the current action. From these it derives a sort weight, a total, and a localized text about
 * missing assets. The extension methods check whether a list of line items already covers a given
 * product code Id.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class AuditLineItem : IExpectedAssetsLineItem
    {
        public ProductCode? ProductCode { get; set; }

        public int ExpectedQuantity { get; set; }

        public int ServerQuantity { get; set; }

        public int MissingAssetsQuantity { get; set; }

        public int CurrentActionQuantity { get; set; }

        public bool HasSurpriseFind { get; set; }

        public bool HasUnexpectedNotScannedAssets { get; set; }

        /// <summary>
        /// A line item never reports itself as completed.
        /// </summary>
        public bool IsCompleted { get { return false; } }

        public bool HasInvalidProductCode { get; set; }

        [JsonIgnore]
        public int SortWeight
        {
            get
            {
                // An invalid product code overrides every other state. For example, a line with 2
                // missing assets and an invalid code still gets weight 3. Otherwise missing gives
                // 0, expected with nothing missing gives 1, and everything else gives 2.
                if (HasInvalidProductCode)
                {
                    return 3;
                }

                if (MissingAssetsQuantity > 0)
                {
                    return 0;
                }

                if (ExpectedQuantity > 0)
                {
                    return 1;
                }

                return 2;
            }
        }

        [JsonIgnore]
        public int TotalQuantity { get { return CurrentActionQuantity + ServerQuantity; } }

        [JsonIgnore]
        public string MissingQuantityDescription
        {
            get
            {
                // The expected count is checked first, so a line with no expected assets reports
                // that message even if MissingAssetsQuantity is above 0. For 4 missing out of a
                // positive expected count, the text is filled in with "4" in the current culture.
                if (ExpectedQuantity < 1)
                {
                    return LocalizableStrings.NoAssetsExpectedMessage;
                }

                if (MissingAssetsQuantity < 1)
                {
                    return LocalizableStrings.NoMissingAssetsMessage;
                }

                return LocalizableStrings.MissingAssetsDescriptionX0.FormatUsing(MissingAssetsQuantity.ToCultureString());
            }
        }
    }

    public static class EnumerableOfAuditLineItemExtensions
    {
        public static bool DoesNotIncludeProduct(this IEnumerable<AuditLineItem> lineItems, int productCodeId)
        {
            return !lineItems.IncludesProduct(productCodeId);
        }

        public static bool IncludesProduct(this IEnumerable<AuditLineItem> lineItems, int productCodeId)
        {
            // A line item with a null ProductCode never matches.
            return lineItems.Any(li => li.ProductCode?.Id == productCodeId);
        }
    }
}
