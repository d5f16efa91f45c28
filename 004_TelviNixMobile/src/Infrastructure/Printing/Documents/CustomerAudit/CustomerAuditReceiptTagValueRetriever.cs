/*
 * Resolves the text for each template tag on a customer audit receipt. Each lookup tries
 * CommonTagValueSource first, then the audit-specific tags (signature, holder, signer name), and
 * otherwise falls back to the tag's own TextToPrint. The generic overload chooses a path by the
 * row's context type: asset entries, product-code quantities, or neither.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.CustomerAudit
{
    public class CustomerAuditReceiptTagValueRetriever : ITagValueRetriever<CustomerAuditAction>
    {
        readonly CommonTagValueSource<CustomerAuditAction> commonTagValueSource;

        public CustomerAuditReceiptTagValueRetriever(CommonTagValueSource<CustomerAuditAction> commonTagValueSource)
        {
            this.commonTagValueSource = commonTagValueSource;
        }

        /// <summary>
        /// For an asset context the asset-level value is tried first; a null result falls through
        /// to the action-level lookup via ??.
        /// </summary>
        public string GetTagValue<T>(ITemplateTag templateTag, CustomerAuditAction action, T context)
        {
            if (templateTag == null)
            {
                return string.Empty;
            }

            if (context is AssetEntryBase assetEntry)
            {
                return AssetEntryTagValueSource.GetAssetTagValue(templateTag, assetEntry) ?? GetTagValue(templateTag, action);
            }

            // Product rows answer PCode, PDesc and ItemQuantity from the row itself and send every
            // other tag to the action-level lookup.
            if (context is IProductCodeQuantity productCodeQuantity)
            {
                return GetProductQuantityTagValue(templateTag, action, productCodeQuantity);
            }
        
            return GetTagValue(templateTag, action);
        }

        public string GetTagValue(ITemplateTag templateTag, CustomerAuditAction action)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }

            // Shared tags are checked first, so a tag that CommonTagValueSource resolves never
            // reaches the switch below.
            if (commonTagValueSource.TryGetTagValue(templateTag, action, out var tagValue))
            {
                return tagValue;
            }

            switch (templateTag.TagType)
            {   
                case TemplateTagTypes.Signature:
                    return GetSignature(templateTag, action);
                case TemplateTagTypes.HolderStr:
                    return GetHolderStr(action);
                case TemplateTagTypes.SignerName:
                    return GetSignersName(action);

                default: return templateTag.TextToPrint;
            }
        }

        static string GetSignersName(CustomerAuditAction action)
        {
            var name = action.SignersName;
            // An empty name prints nothing rather than a bare label; otherwise the output is the
            // localized SignerName label, a colon and the name.
            return !name.HasValue() ? string.Empty : LocalizableStrings.SignerName + ": " + name;
        }

        static string GetHolderStr(CustomerAuditAction action)
        {
            if (action.Holder == null)
                return string.Empty;

            var holderStr = action.Holder.Name;
            if (action.Holder.MId.HasValue())
            {
                // Appends the MId in brackets only when one is set: name "Depot" with MId "42"
                // prints "Depot (42)", and with no MId just "Depot".
                holderStr += " (" + action.Holder.MId + ")";
            }
            return holderStr;
        }

        static string GetSignature(ITemplateTag templateTag, CustomerAuditAction action)
        {
            // Side effect: the signature tag receives the signature image bytes, or null when
            // there is no signature data, and the signer name is returned as its text.
            if (templateTag is SignatureTemplateTag signatureTemplateTag)
                signatureTemplateTag.ImageBytes = action.SignatureData?.Bytes;

            return action.SignersName;
        }

        public string GetProductQuantityTagValue(ITemplateTag templateTag, CustomerAuditAction action, IProductCodeQuantity productQuantity)
        {
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PCode:
                    return productQuantity.ProductCode?.Name;
                case TemplateTagTypes.PDesc:
                    return productQuantity.ProductCode?.GetDescription();
                case TemplateTagTypes.ItemQuantity:
                    // The invariant culture keeps the quantity text the same whatever the device
                    // locale.
                    return productQuantity.Quantity.ToString(System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return GetTagValue(templateTag, action);
            }
        }
    }
}
