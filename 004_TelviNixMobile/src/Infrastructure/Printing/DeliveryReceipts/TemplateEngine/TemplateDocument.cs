/*
 * Holds a parsed delivery receipt template as named lists of template tags, one list per receipt
 * section, plus page layout, code page and font settings. The constructor gives every section an
 * empty list. CreateCopy builds a new document whose section lists and fonts come from their Clone
 * methods. IncludesTag scans all sections for a tag type to answer the two capability flags.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class TemplateDocument
    {
        /// <summary>
        /// Every section starts as an empty list rather than null. IncludesTag, CreateCopy and the
        /// override processor call Any or Clone on each list without null checks. CodePage defaults
        /// to the platform's default code page. LinesInBody and LinesPerPage stay 0 and
        /// DocumentVersion stays null until they are set.
        /// </summary>
        public TemplateDocument()
        {
            Header = new List<TemplateTag>();
            Body = new List<TemplateTag>();
            Items = new List<TemplateTag>();
            AssetItems = new List<TemplateTag>();
            HardGoodItems = new List<TemplateTag>();
            DeliveredAssets = new List<TemplateTag>();
            ReturnedAssets = new List<TemplateTag>();
            DeliveredNotScannedAssets = new List<TemplateTag>();
            ReturnedNotScannedAssets = new List<TemplateTag>();
            NotScannedsByTypeSummary = new List<TemplateTag>();
            UniqueDeliveredSummary = new List<TemplateTag>();
            UniqueReturnedSummary = new List<TemplateTag>();
            DeliveredAssetsByProductCode = new List<TemplateTag>();
            ReturnedAssetsByProductCode = new List<TemplateTag>();
            DeliveredHardGoodsByProductCode = new List<TemplateTag>();
            DangerousGoodsDeclaration = new List<TemplateTag>();
            OrderCharges = new List<TemplateTag>();
            BulkDeliveries = new List<TemplateTag>();
            BulkDeliveriesHeader = new List<TemplateTag>();
            CashOrder = new List<TemplateTag>();
            PricingRequired = new List<TemplateTag>();
            Footer = new List<TemplateTag>();
            CodePage = System.Text.Encoding.Default.CodePage;
            Fonts = new List<PrinterFont>();
        }

        /// <summary>
        /// Starts from the constructor's defaults, then replaces every setting and every section,
        /// so no field of the new document keeps a default value. Each of the 22 section lists is
        /// taken from its Clone result. Fonts becomes a new list built from each font's Clone, so
        /// adding or removing fonts on the copy leaves this document's Fonts list unchanged.
        /// </summary>
        public TemplateDocument CreateCopy()
        {
            return new TemplateDocument
            {
                CodePage = CodePage,
                Fonts = Fonts.Select(pf => pf.Clone()).ToList(),
                DocumentVersion = DocumentVersion,
                LinesPerPage = LinesPerPage,
                LinesInBody = LinesInBody,
                LineSpacing = LineSpacing,
                Header = Header.Clone(),
                Body = Body.Clone(),
                Items = Items.Clone(),
                AssetItems = AssetItems.Clone(),
                HardGoodItems = HardGoodItems.Clone(),
                DeliveredAssets = DeliveredAssets.Clone(),
                ReturnedAssets = ReturnedAssets.Clone(),
                DeliveredNotScannedAssets = DeliveredNotScannedAssets.Clone(),
                ReturnedNotScannedAssets = ReturnedNotScannedAssets.Clone(),
                NotScannedsByTypeSummary = NotScannedsByTypeSummary.Clone(),
                UniqueDeliveredSummary = UniqueDeliveredSummary.Clone(),
                UniqueReturnedSummary = UniqueReturnedSummary.Clone(),
                DeliveredAssetsByProductCode = DeliveredAssetsByProductCode.Clone(),
                ReturnedAssetsByProductCode = ReturnedAssetsByProductCode.Clone(),
                DeliveredHardGoodsByProductCode = DeliveredHardGoodsByProductCode.Clone(),
                DangerousGoodsDeclaration = DangerousGoodsDeclaration.Clone(),
                OrderCharges = OrderCharges.Clone(),
                BulkDeliveries = BulkDeliveries.Clone(),
                BulkDeliveriesHeader = BulkDeliveriesHeader.Clone(),
                CashOrder = CashOrder.Clone(),
                PricingRequired = PricingRequired.Clone(),
                Footer = Footer.Clone()
            };
        }

        /// <summary>
        /// The section lists are public and settable, so the override processor can swap a whole
        /// section at once. Each list must stay non-null, because IncludesTag and CreateCopy call
        /// methods on every list they reach.
        /// </summary>
        public List<TemplateTag> Header { get; set; }
        public List<TemplateTag> Body { get; set; }
        public List<TemplateTag> Items { get; set; }
        public List<TemplateTag> AssetItems { get; set; }
        public List<TemplateTag> HardGoodItems { get; set; }
        public List<TemplateTag> DeliveredAssets { get; set; }
        public List<TemplateTag> ReturnedAssets { get; set; }
        public List<TemplateTag> DeliveredNotScannedAssets { get; set; }
        public List<TemplateTag> ReturnedNotScannedAssets { get; set; }
        public List<TemplateTag> NotScannedsByTypeSummary { get; set; }
        public List<TemplateTag> UniqueDeliveredSummary { get; set; }
        public List<TemplateTag> UniqueReturnedSummary { get; set; }
        public List<TemplateTag> DeliveredAssetsByProductCode { get; set; }
        public List<TemplateTag> ReturnedAssetsByProductCode { get; set; }
        public List<TemplateTag> DeliveredHardGoodsByProductCode { get; set; }
        public List<TemplateTag> DangerousGoodsDeclaration { get; set; }
        public List<TemplateTag> OrderCharges { get; set; }
        public List<TemplateTag> BulkDeliveries { get; set; }
        public List<TemplateTag> BulkDeliveriesHeader { get; set; }
        public List<TemplateTag> CashOrder { get; set; }
        public List<TemplateTag> PricingRequired { get; set; }
        public List<TemplateTag> Footer { get; set; }
        public int LinesInBody { get; set; }
        public int LinesPerPage { get; set; }
        /// <summary>
        /// Defaults to 40 when a document is constructed. CreateCopy carries over whatever value
        /// the source holds.
        /// </summary>
        public int LineSpacing { get; set; } = 40;
        public string DocumentVersion { get; set; }
        /// <summary>
        /// The constructor sets this to the platform default code page, so it keeps that value
        /// unless a parser or caller assigns another.
        /// </summary>
        public int CodePage { get; set; }

        public IList<PrinterFont> Fonts { get; set; }

        /// <summary>
        /// True when any section contains a LineItemAssets tag. It is worked out again on every
        /// read, so it reflects later changes to the sections.
        /// </summary>
        public bool SupportsOptionalSerialNumbers => IncludesTag(TemplateTagTypes.LineItemAssets);
        public bool HasBulkDeliveriesTag => IncludesTag(TemplateTagTypes.BulkDeliveries);

        /// <summary>
        /// Scans the 22 section lists in order and stops at the first tag whose TagType matches. It
        /// returns false only after every list has been checked, and an empty list never matches.
        /// Only tags held directly in each list are compared. For example, if the only
        /// BulkDeliveries tag sits in Footer, every other section is checked first and true comes
        /// back at the last one.
        /// </summary>
        private bool IncludesTag(TemplateTagTypes tagType)
        {
            return Header.Any(tag => tag.TagType == tagType) ||
                Body.Any(tag => tag.TagType == tagType) ||
                Items.Any(tag => tag.TagType == tagType) ||
                AssetItems.Any(tag => tag.TagType == tagType) ||
                HardGoodItems.Any(tag => tag.TagType == tagType) ||
                DeliveredAssets.Any(tag => tag.TagType == tagType) ||
                ReturnedAssets.Any(tag => tag.TagType == tagType) ||
                DeliveredNotScannedAssets.Any(tag => tag.TagType == tagType) ||
                ReturnedNotScannedAssets.Any(tag => tag.TagType == tagType) ||
                NotScannedsByTypeSummary.Any(tag => tag.TagType == tagType) ||
                UniqueDeliveredSummary.Any(tag => tag.TagType == tagType) ||
                UniqueReturnedSummary.Any(tag => tag.TagType == tagType) ||
                DeliveredAssetsByProductCode.Any(tag => tag.TagType == tagType) ||
                ReturnedAssetsByProductCode.Any(tag => tag.TagType == tagType) ||
                DeliveredHardGoodsByProductCode.Any(tag => tag.TagType == tagType) ||
                DangerousGoodsDeclaration.Any(tag => tag.TagType == tagType) ||
                OrderCharges.Any(tag => tag.TagType == tagType) ||
                BulkDeliveriesHeader.Any(tag => tag.TagType == tagType) ||
                BulkDeliveries.Any(tag => tag.TagType == tagType) ||
                CashOrder.Any(tag => tag.TagType == tagType) ||
                PricingRequired.Any(tag => tag.TagType == tagType) ||
                Footer.Any(tag => tag.TagType == tagType);
        }
    }
}
