/*
 * Summarises one product code in a customer audit. It holds counts from the server and from the
 * current action, plus derived values for sorting, totals and a localized missing-assets message;
 * CustomerAuditLineItemMapper fills in the counts.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditLineItem : IExpectedAssetsLineItem
    {
        public ProductCode ProductCode { get; set; }
        public int ExpectedQuantity { get; set; }
        public int ServerQuantity { get; set; }
        public int MissingAssetsQuantity { get; set; }

        public int CurrentActionQuantity { get; set; }
        public int ExpectedAssetsFoundQuantity { get; set; }
        public int SurpriseFindQuantity { get; set; }

        /// <summary>
        /// Always false, whatever the counts.
        /// </summary>
        public bool IsCompleted => false;

        public bool HasInvalidProductCode { get; set; }

        [JsonIgnore]
        public int SortWeight
        {
            get
            {
                // The checks run in order, so an invalid product code gives 3 even when assets are
                // missing. Otherwise missing assets give 0, expected-only gives 1, and nothing
                // expected gives 2.
                if (HasInvalidProductCode) return 3;
                if (MissingAssetsQuantity > 0) return 0;
                if (ExpectedQuantity > 0) return 1;

                return 2;
            }
        }

        [JsonIgnore]
        public int TotalQuantity => CurrentActionQuantity + ServerQuantity;

        [JsonIgnore]
        public string MissingQuantityDescription
        {
            get
            {
                // Having no expected assets takes precedence over the missing count. With
                // ExpectedQuantity 2 and MissingAssetsQuantity 1, the description formats with 1.
                if (ExpectedQuantity < 1) return LocalizableStrings.NoAssetsExpectedMessage;
                if (MissingAssetsQuantity < 1) return LocalizableStrings.NoMissingAssetsMessage;

                return LocalizableStrings.MissingAssetsDescriptionX0.FormatUsing(MissingAssetsQuantity.ToCultureString());
            }
        }
    }

    public static class EnumerableOfCustomerAuditLineItemExtensions
    {
        public static bool DoesNotIncludeProduct(this IEnumerable<CustomerAuditLineItem> lineItems, int productCodeId) => !lineItems.IncludesProduct(productCodeId);

        public static bool IncludesProduct(this IEnumerable<CustomerAuditLineItem> lineItems, int productCodeId)
        {
            // A line item with a null ProductCode matches no id.
            return lineItems.Any(li => li.ProductCode?.Id == productCodeId);
        }
    }
}
