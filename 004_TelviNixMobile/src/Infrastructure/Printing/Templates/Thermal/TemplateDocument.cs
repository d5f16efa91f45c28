/*
 * Holds one thermal print template: its code page, fonts and line heights per printer language,
 * page line counts, and a separate list of TemplateTag entries for each section such as header,
 * item lines, order summaries, payment reports and footer. The font and line-height lookups share
 * one rule: an entry for the exact printer language wins, else the first entry with no printer
 * type. CreateCopy builds a copy through each member's Clone, and IncludesTag scans every tag list
 * to back two feature flags. Every list starts empty, so a fresh instance can be cloned or scanned
 * at once.
 */
using System.Text;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateDocument
{
    /// <summary>
    /// The two IList members are rebuilt as new List instances of cloned elements. Each tag list
    /// goes through its own Clone, and the scalar members are assigned directly. Any new section
    /// must be added here, or the copy keeps that section's default empty list.
    /// </summary>
    public TemplateDocument CreateCopy()
    {
        var doc = new TemplateDocument
        {
            CodePage = this.CodePage,
            Fonts = this.Fonts.Select(pf => pf.Clone()).ToList(),
            LineHeights = this.LineHeights.Select(lh => lh.Clone()).ToList(),
            DocumentVersion = this.DocumentVersion,
            LinesPerPage = this.LinesPerPage,
            LinesInBody = this.LinesInBody,
            Header = Header.Clone(),
            Body = Body.Clone(),
            Items = Items.Clone(),
            DeliveredItems = DeliveredItems.Clone(),
            ReturnedItems = ReturnedItems.Clone(),
            AssetItems = AssetItems.Clone(),
            UniqueAssetItems = UniqueAssetItems.Clone(),
            NotScannedAssetItems = NotScannedAssetItems.Clone(),
            HardGoodItems = HardGoodItems.Clone(),
            ServiceItems = ServiceItems.Clone(),
            DeliveredAssets = DeliveredAssets.Clone(),
            ReturnedAssets = ReturnedAssets.Clone(),
            DeliveredNotScannedAssets = DeliveredNotScannedAssets.Clone(),
            ReturnedNotScannedAssets = ReturnedNotScannedAssets.Clone(),
            NotScannedsByTypeSummary = NotScannedsByTypeSummary.Clone(),
            UniqueDeliveredSummary = UniqueDeliveredSummary.Clone(),
            UniqueReturnedSummary = UniqueReturnedSummary.Clone(),
            DeliveredAssetsByProductCode = DeliveredAssetsByProductCode.Clone(),
            DeliveredAssetsByProductCodeCompanyOwned = DeliveredAssetsByProductCodeCompanyOwned.Clone(),
            DeliveredAssetsByProductCodeCustomerOwned = DeliveredAssetsByProductCodeCustomerOwned.Clone(),
            ReturnedAssetsByProductCode = ReturnedAssetsByProductCode.Clone(),
            ReturnedAssetsByProductCodeCompanyOwned = ReturnedAssetsByProductCodeCompanyOwned.Clone(),
            ReturnedAssetsByProductCodeCustomerOwned = ReturnedAssetsByProductCodeCustomerOwned.Clone(),
            DeliveredHardGoodsByProductCode = DeliveredHardGoodsByProductCode.Clone(),
            DangerousGoodsDeclaration = DangerousGoodsDeclaration.Clone(),
            OrderCharges = OrderCharges.Clone(),
            BulkDeliveries = BulkDeliveries.Clone(),
            BulkDeliveriesHeader = BulkDeliveriesHeader.Clone(),
            Payments = Payments.Clone(),
            CashOrder = CashOrder.Clone(),
            PricingRequired = PricingRequired.Clone(),
            CompletedPayments = CompletedPayments.Clone(),
            CompletedCashPayments = CompletedCashPayments.Clone(),
            CompletedCheckPayments = CompletedCheckPayments.Clone(),
            ElectronicGuideNumbers = ElectronicGuideNumbers.Clone(),
            LotsByCompositeProductCode = LotsByCompositeProductCode.Clone(),
            TruckInventoryLineItems = TruckInventoryLineItems.Clone(),
            Footer = Footer.Clone()
        };
        return doc;
    }

    /// <summary>
    /// Defaults to the code page of Encoding.Default on the running platform, so a template that
    /// sets none follows the platform default.
    /// </summary>
    public int CodePage { get; set; } = Encoding.Default.CodePage;

    /// <summary>
    /// May hold one entry per printer language plus an entry whose PrinterType is null, which
    /// GetFontFor uses as the fallback; where several entries match, the first in list order wins.
    /// </summary>
    public IList<PrinterFont> Fonts { get; set; } = new List<PrinterFont>();

    /// <summary>
    /// Read by GetLineHeightFor with the same exact-then-wildcard rule as Fonts.
    /// </summary>
    public IList<PrinterLineHeight> LineHeights { get; set; } = new List<PrinterLineHeight>();

    public int LinesInBody { get; set; }
    public int LinesPerPage { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null unless the loader or a caller sets it; CreateCopy
    /// passes the same string reference along.
    /// </summary>
    public string DocumentVersion { get; set; }
    
    /// <summary>
    /// Returns the height of the first entry for this exact language, else the first wildcard
    /// entry, else 0. Example: with entries {wildcard, 30} and {requested language, 24}, the result
    /// is 24, because the exact pass runs over the whole list before the wildcard pass; with only
    /// {other language, 24} the result is 0.
    /// </summary>
    public int GetLineHeightFor(PrinterLanguage printerLanguage)
    {
        // PrinterType is nullable, so an entry with a null type never equals a language here and
        // is only reached by the wildcard pass.
        var exactMatch = LineHeights.FirstOrDefault(lh => lh.PrinterType == printerLanguage);
        if (exactMatch == null)
        {
            var wildCardMatch = LineHeights.FirstOrDefault(lh => lh.PrinterType == null);

            // With neither an exact nor a wildcard entry the caller gets a height of 0, not an
            // exception.
            return wildCardMatch?.LineHeight ?? 0;
        }

        return exactMatch.LineHeight;
    }

    /// <summary>
    ///     Gets the font based on the current printer language
    /// </summary>
    /// <param name="printerLanguage"></param>
    /// <returns></returns>
    public PrinterFont GetFontFor(PrinterLanguage printerLanguage)
    {
        // Unlike GetLineHeightFor, this has no default value: when neither an exact nor a wildcard
        // font exists the method returns null, and the caller must handle that.
        var foundMatch = Fonts.FirstOrDefault(pf => pf.PrinterType == printerLanguage);
        if (foundMatch == null)
        {
            // An entry with no PrinterType value serves any language that has no entry of its own.
            foundMatch = this.Fonts.FirstOrDefault(pf => !pf.PrinterType.HasValue);
        }

        return foundMatch;
    }

    /// <summary>
    /// Computed on every read by a full scan through IncludesTag, so it reflects tags added to or
    /// removed from any section after loading.
    /// </summary>
    public bool SupportsOptionalSerialNumbers => IncludesTag(TemplateTagTypes.LineItemAssets);
    /// <summary>
    /// True when any section holds a BulkDeliveries tag, not only the two bulk delivery lists.
    /// </summary>
    public bool HasBulkDeliveriesTag => IncludesTag(TemplateTagTypes.BulkDeliveries);

    /// <summary>
    /// The `||` chain stops at the first list that contains the tag, so the order of checks changes
    /// only the cost, never the result. Every tag list must be non-null here, since Any is called
    /// on each one reached. A new section needs a line here as well, or tags placed in it are never
    /// seen.
    /// </summary>
    private bool IncludesTag(TemplateTagTypes tagType)
    {
        return Header.Any(tag => tag.TagType == tagType) ||
               Body.Any(tag => tag.TagType == tagType) ||
               Items.Any(tag => tag.TagType == tagType) ||
               DeliveredItems.Any(tag => tag.TagType == tagType) ||
               ReturnedItems.Any(tag => tag.TagType == tagType) ||
               AssetItems.Any(tag => tag.TagType == tagType) ||
               UniqueAssetItems.Any(tag => tag.TagType == tagType) ||
               NotScannedAssetItems.Any(tag => tag.TagType == tagType) ||
               HardGoodItems.Any(tag => tag.TagType == tagType) ||
               ServiceItems.Any(tag => tag.TagType == tagType) ||
               DeliveredAssets.Any(tag => tag.TagType == tagType) ||
               ReturnedAssets.Any(tag => tag.TagType == tagType) ||
               DeliveredNotScannedAssets.Any(tag => tag.TagType == tagType) ||
               ReturnedNotScannedAssets.Any(tag => tag.TagType == tagType) ||
               NotScannedsByTypeSummary.Any(tag => tag.TagType == tagType) ||
               UniqueDeliveredSummary.Any(tag => tag.TagType == tagType) ||
               UniqueReturnedSummary.Any(tag => tag.TagType == tagType) ||
               DeliveredAssetsByProductCode.Any(tag => tag.TagType == tagType) ||
               DeliveredAssetsByProductCodeCompanyOwned.Any(tag => tag.TagType == tagType) ||
               DeliveredAssetsByProductCodeCustomerOwned.Any(tag => tag.TagType == tagType) ||
               ReturnedAssetsByProductCode.Any(tag => tag.TagType == tagType) ||
               ReturnedAssetsByProductCodeCompanyOwned.Any(tag => tag.TagType == tagType) ||
               ReturnedAssetsByProductCodeCustomerOwned.Any(tag => tag.TagType == tagType) ||
               DeliveredHardGoodsByProductCode.Any(tag => tag.TagType == tagType) ||
               DangerousGoodsDeclaration.Any(tag => tag.TagType == tagType) ||
               OrderCharges.Any(tag => tag.TagType == tagType) ||
               BulkDeliveriesHeader.Any(tag => tag.TagType == tagType) ||
               BulkDeliveries.Any(tag => tag.TagType == tagType) ||
               Payments.Any(tag => tag.TagType == tagType) ||
               CashOrder.Any(tag => tag.TagType == tagType) ||
               PricingRequired.Any(tag => tag.TagType == tagType) ||
               CompletedPayments.Any(tag => tag.TagType == tagType) ||
               CompletedCashPayments.Any(tag => tag.TagType == tagType) ||
               CompletedCheckPayments.Any(tag => tag.TagType == tagType) ||
               ElectronicGuideNumbers.Any(tag => tag.TagType == tagType) ||
               LotsByCompositeProductCode.Any(tag => tag.TagType == tagType) ||
               TruckInventoryLineItems.Any(tag => tag.TagType == tagType) ||
               Footer.Any(tag => tag.TagType == tagType);
    }

    #region Header

    /// <summary>
    /// Each section is a plain ordered list of tags; order within a list is kept by CreateCopy and
    /// ignored by IncludesTag.
    /// </summary>
    public List<TemplateTag> Header { get; set; } = new List<TemplateTag>();
    /// <summary>
    /// Listed with Header in the same region, and scanned and copied like every other section.
    /// </summary>
    public List<TemplateTag> Body { get; set; } = new List<TemplateTag>();

    #endregion

    #region Item

    /// <summary>
    /// Item sections, each a separate tag list so that delivered, returned, asset, hard good and
    /// service lines can carry different layouts.
    /// </summary>
    public List<TemplateTag> Items { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> DeliveredItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> AssetItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> UniqueAssetItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> NotScannedAssetItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> HardGoodItems { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ServiceItems { get; set; } = new List<TemplateTag>();

    #endregion

    #region OrderSummary

    /// <summary>
    /// Order summary sections, split by delivered or returned and, for assets by product code, by
    /// company-owned or customer-owned.
    /// </summary>
    public List<TemplateTag> DeliveredAssets { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedAssets { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> DeliveredNotScannedAssets { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedNotScannedAssets { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> NotScannedsByTypeSummary { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> UniqueDeliveredSummary { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> UniqueReturnedSummary { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> DeliveredAssetsByProductCode { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> DeliveredAssetsByProductCodeCompanyOwned { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> DeliveredAssetsByProductCodeCustomerOwned { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedAssetsByProductCode { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedAssetsByProductCodeCompanyOwned { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> ReturnedAssetsByProductCodeCustomerOwned { get; set; } = new List<TemplateTag>();

    /// <summary>
    /// The only hard-goods section in the summary group; it has no owned or returned variants.
    /// </summary>
    public List<TemplateTag> DeliveredHardGoodsByProductCode { get; set; } = new List<TemplateTag>();

    #endregion

    /// <summary>
    /// Kept outside the item and summary regions but scanned and copied like them.
    /// </summary>
    public List<TemplateTag> DangerousGoodsDeclaration { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> OrderCharges { get; set; } = new List<TemplateTag>();

    #region Bulk Delivery

    /// <summary>
    /// Holds the repeated bulk delivery lines; BulkDeliveriesHeader below holds the tags printed
    /// above them. IncludesTag checks the header list first.
    /// </summary>
    public List<TemplateTag> BulkDeliveries { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> BulkDeliveriesHeader { get; set; } = new List<TemplateTag>();

    #endregion

    #region Payment Report

    /// <summary>
    /// The payment report section.
    /// </summary>
    public List<TemplateTag> Payments { get; set; } = new List<TemplateTag>();

    #endregion

    #region Cash Order

    /// <summary>
    /// The cash order section.
    /// </summary>
    public List<TemplateTag> CashOrder { get; set; } = new List<TemplateTag>();

    #endregion

    #region Required Pricing Report

    /// <summary>
    /// The pricing-required report section.
    /// </summary>
    public List<TemplateTag> PricingRequired { get; set; } = new List<TemplateTag>();

    #endregion

    #region Completed Payment Report

    public List<TemplateTag> CompletedPayments { get; set; } = new List<TemplateTag>();

    /// <summary>
    /// Grouped under the completed payment region, yet it is an independent list that CreateCopy
    /// and IncludesTag handle separately.
    /// </summary>
    public List<TemplateTag> TruckInventoryLineItems { get; set; } = new List<TemplateTag>();

    #endregion

    #region Completed Cash Payments Report

    /// <summary>
    /// Cash and check completed payments use separate lists from CompletedPayments, so a tag
    /// searched by IncludesTag may sit in any of the three.
    /// </summary>
    public List<TemplateTag> CompletedCashPayments { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> CompletedCheckPayments { get; set; } = new List<TemplateTag>();

    #endregion

    /// <summary>
    /// Copied and scanned like the other sections.
    /// </summary>
    public List<TemplateTag> ElectronicGuideNumbers { get; set; } = new List<TemplateTag>();

    public List<TemplateTag> LotsByCompositeProductCode { get; set; } = new List<TemplateTag>();

    /// <summary>
    /// The last list checked by IncludesTag and the last member set by CreateCopy.
    /// </summary>
    public List<TemplateTag> Footer { get; set; } = new List<TemplateTag>();
}
