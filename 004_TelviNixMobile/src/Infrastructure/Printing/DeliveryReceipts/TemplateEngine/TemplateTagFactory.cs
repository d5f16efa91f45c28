/*
 * Parses the text of one template tag into a TemplateTag. The input may hold several alternatives
 * joined by "^||^". The first alternative becomes the primary tag, and each later one that parses
 * is added to its fallback list in written order. Each alternative is split on '|' into columns.
 * Column 0 names the tag type and picks a builder, which then reads the other columns by position.
 * Parse errors inside an alternative are reported to the event tracker and turn that alternative
 * into null.
 */
using System;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;
using System.Linq;
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class TemplateTagFactory
    {
        /// <summary>
        /// Returns null when the first alternative fails, even if later ones would parse. Failed
        /// fallbacks are dropped and the rest keep their order. Example:
        /// "DeliveredAssets|0|40|L^||^Literal|0|40|L|None" gives a DeliveredAssets tag with one
        /// Literal fallback. Empty input splits to [""], matches no type and yields null.
        /// </summary>
        public TemplateTag CreateTagFrom(string tagContent)
        {
            // A null tagContent throws here, outside the per-alternative catch, so that exception
            // reaches the caller.
            string[] orCommands = TemplateOrSeparatorRegex.Split(tagContent);

            var primaryTag = CreateOneTagFrom(orCommands[0]);

            if (primaryTag == null)
                return null;
            
            orCommands.Skip(1)
                        .Select(CreateOneTagFrom)
                        .Where(t => t != null)
                        .Each(t => primaryTag.FallbackTags.Add(t));

            return primaryTag;
        }

        /// <summary>
        /// Dispatch order matters. The named type groups are tested first, so a Literal with four
        /// columns still takes the literal layout. Only types outside every group fall to the
        /// column-count rules. Any exception, including those thrown by the Populate helpers, is
        /// caught, reported and turned into null.
        /// </summary>
        private static TemplateTag CreateOneTagFrom(string tagContent)
        {
            try
            {
                string[] tagColumns = tagContent.Split('|');
                string tagType = tagColumns[0];

                // Every type in this list shares the literal layout: start position, size,
                // alignment, then text. Example: "Literal|0|10|L|Hello" gives start 0, size 10,
                // Left and text "Hello". A '|' inside the text splits it further, and only column
                // 4 is kept.
                if (
                    TemplateTagTypes.Literal.Matches(tagType)
                    || TemplateTagTypes.DeliveredNotScannedAssets.Matches(tagType)
                    || TemplateTagTypes.ReturnedNotScannedAssets.Matches(tagType)
                    || TemplateTagTypes.NotScannedsByTypeSummary.Matches(tagType)
                    || TemplateTagTypes.DeliveredAssets.Matches(tagType)
                    || TemplateTagTypes.ReturnedAssets.Matches(tagType)
                    || TemplateTagTypes.UniqueDeliveredSummary.Matches(tagType)
                    || TemplateTagTypes.UniqueReturnedSummary.Matches(tagType)
                    || TemplateTagTypes.Items.Matches(tagType)
                    || TemplateTagTypes.AssetItems.Matches(tagType)
                    || TemplateTagTypes.HardGoodItems.Matches(tagType)
                    || TemplateTagTypes.DeliveredAssetsByProductCode.Matches(tagType)
                    || TemplateTagTypes.ReturnedAssetsByProductCode.Matches(tagType)
                    || TemplateTagTypes.DeliveredHardGoodsByProductCode.Matches(tagType)
                    || TemplateTagTypes.DangerousGoodsDeclaration.Matches(tagType)
                    || TemplateTagTypes.OrderCharges.Matches(tagType)
                    || TemplateTagTypes.BulkDeliveries.Matches(tagType)
                    || TemplateTagTypes.BulkDeliveriesHeader.Matches(tagType)
                    || TemplateTagTypes.CashOrder.Matches(tagType)
                    || TemplateTagTypes.PricingRequired.Matches(tagType)
                )
                    return CreateLiteralTagFrom(tagColumns);
                
                if (TemplateTagTypes.Template.Matches(tagType))
                    return CreateTemplateTagFrom(tagColumns);

                if (TemplateTagTypes.Signature.Matches(tagType))
                    return CreateSignatureTagFrom(tagColumns);

                if (TemplateTagTypes.Font.Matches(tagType))
                    return CreateFontTagFrom(tagColumns);

                if (TemplateTagTypes.PrinterFont.Matches(tagType))
                    return CreatePrinterFontTagFrom(tagColumns);

                if (TemplateTagTypes.CodePage.Matches(tagType))
                    return CreateCodePageTagFrom(tagColumns);

                // Checked before Barcode and before the column-count rules. These types read only
                // a size, from column 1.
                if (IsTagWithOnlySizeProperty(tagType))
                    return CreateSizeOnlyTagFrom(tagColumns);
                
                if (TemplateTagTypes.Barcode.Matches(tagType))
                    return CreateBarcodeTagFrom(tagColumns);

                // Four columns mean start, size and alignment; five add a format string. Column 0
                // must still name a TemplateTagTypes member, or PopulateTagType throws and the
                // alternative becomes null.
                if (IsFieldBasedTag(tagColumns))
                    return CreateFieldTagFrom(tagColumns);

                if (IsFormattedTag(tagColumns))
                    return CreateFormattedTagFrom(tagColumns);

                return null;
            }
            catch (Exception e)
            {
                // Reporting and returning null lets one bad alternative be skipped while the
                // others still parse.
                IoC.Resolve<IEventTracker>().TrackException(e, null);
                return null;
            }
        }

        private static bool IsFormattedTag(string[] tagColumns)
        {
            return tagColumns.Length == 5;
        }

        private static bool IsFieldBasedTag(string[] tagColumns)
        {
            return tagColumns.Length == 4;
        }

        static bool IsTagWithOnlySizeProperty(string tagType)
        {
            return
                TemplateTagTypes.Linespacing.Matches(tagType) ||
                TemplateTagTypes.Body.Matches(tagType) ||
                TemplateTagTypes.Cr.Matches(tagType) ||
                TemplateTagTypes.Space.Matches(tagType) ||
                TemplateTagTypes.Logo.Matches(tagType) ||
                TemplateTagTypes.ReverseLinefeed.Matches(tagType);
        }

        /// <summary>
        /// Shared builder that sets the type from column 0, then lets the caller's callback fill
        /// the remaining fields. With no callback, only the type is set.
        /// </summary>
        static TemplateTag CreateTagCore(string[] tagColumns, Action<TemplateTag> populateTagFields = null)
        {
            var tag = new TemplateTag();
            PopulateTagType(tag, tagColumns[0]);

            populateTagFields?.Invoke(tag);

            return tag;
        }

        static TemplateTag CreateSimpleTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns);
        }

        private static TemplateTag CreateCodePageTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    tag.CodePage = tagColumns[1];
                });
            });
        }

        /// <summary>
        /// Font layout: size in column 1, then a font code kept as raw text in column 2.
        /// </summary>
        private static TemplateTag CreateFontTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateSize(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    tag.FontCode = tagColumns[2];
                });
            });
        }

        /// <summary>
        /// Same layout as the font tag, plus a printer language in column 3.
        /// </summary>
        static TemplateTag CreatePrinterFontTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                     PopulateSize(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    tag.FontCode = tagColumns[2];
                });

                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    tag.PrinterType = GetPrinterType(tagColumns[3]);
                });
            });
        }

        /// <summary>
        /// Parses case-insensitively. An unrecognised name yields null instead of throwing, unlike
        /// the numeric and alignment fields.
        /// </summary>
        private static PrinterLanguage? GetPrinterType(string columnValue)
        {
            PrinterLanguage printerLanguage;
            var success = Enum.TryParse(columnValue, true, out printerLanguage);

            return success ? (PrinterLanguage?)printerLanguage : null;
        }

        private static TemplateTag CreateSignatureTagFrom(string[] tagColumns)
        {
            var tag = CreateSimpleTagFrom(tagColumns);

            // Only the first character of column 1 counts. "yes", "Y", "true" or "1" turn
            // signer-name writing on. "no", an empty column or a missing column leave it false.
            char[] truePersistenceValues = { 't', 'T', '1', 'y', 'Y' };
            tag.WriteSignerNameToImage = tagColumns.Length > 1
                                         && tagColumns[1].Length > 0
                                         && Array.IndexOf(truePersistenceValues, tagColumns[1][0]) > -1;

            return tag;
        }

        private static TemplateTag CreateSizeOnlyTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateSize(tag, tagColumns[1]);
                });
            });
        }

        private static TemplateTag CreateLiteralTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateStartPosition(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                     PopulateSize(tag, tagColumns[2]);
                    });

                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    PopulateAlignment(tag, tagColumns[3]);
                });

                tagColumns.ExecuteIfElementExistsAt(4, () =>
                {
                    PopulateTextToPrint(tag, tagColumns[4]);
                });
            });
        }

        /// <summary>
        /// Reads columns 1 to 3 without guards, so it relies on its callers having confirmed at
        /// least four columns.
        /// </summary>
        private static TemplateTag CreateFieldTagFrom(string[] tagColumns)
        {
            var tag = new TemplateTag();
            PopulateTagType(tag, tagColumns[0]);
            PopulateStartPosition(tag, tagColumns[1]);
            PopulateSize(tag, tagColumns[2]);
            PopulateAlignment(tag, tagColumns[3]);

            return tag;
        }

        private static TemplateTag CreateFormattedTagFrom(string[] tagColumns)
        {
            var tag = CreateFieldTagFrom(tagColumns);
            // Column 4 is stored verbatim as the format string.
            tag.FormatString = tagColumns[4];

            return tag;
        }

        /// <summary>
        /// Template layout: size in column 1, then text in column 2.
        /// </summary>
        private static TemplateTag CreateTemplateTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateSize(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    PopulateTextToPrint(tag, tagColumns[2]);
                });
            });
        }
        
        /// <summary>
        /// Barcode layout: start position, size, then text, with no alignment column.
        /// </summary>
        private static TemplateTag CreateBarcodeTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateStartPosition(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    PopulateSize(tag, tagColumns[2]);
                });

                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    PopulateTextToPrint(tag, tagColumns[3]);
                });
            });
        }

        /// <summary>
        /// Uses Enum.Parse with ignoreCase, so "cr" and "Cr" map to the same member. A failed parse
        /// is rethrown with the bad value in the message, and CreateOneTagFrom then catches it.
        /// </summary>
        private static void PopulateTagType(TemplateTag tag, string value)
        {
            try
            {
                tag.TagType = (TemplateTagTypes)Enum.Parse(typeof(TemplateTagTypes), value, true);
            }
            catch (Exception)
            {
                throw new Exception("Invalid Tag Type " + value);
            }
        }

        /// <summary>
        /// Start position and size must be text that Int32.TryParse accepts. Anything else throws,
        /// naming the tag type.
        /// </summary>
        private static void PopulateStartPosition(TemplateTag tag, string value)
        {
            int startPosition;
            if (!Int32.TryParse(value, out startPosition))
                throw new Exception("Invalid start position \'" + value + "\' for Tag \'" + tag.TagType + "\'");

            tag.StartPosition = startPosition;
        }

        private static void PopulateSize(TemplateTag tag, string value)
        {
            int size;
            if (!Int32.TryParse(value, out size))
                throw new Exception("Invalid size \'" + value + "\' for Tag \'" + tag.TagType + "\'");

            tag.Size = size;
        }

        /// <summary>
        /// Only L, R or C, in either case, are accepted. Any other text, including an empty column,
        /// throws.
        /// </summary>
        private static void PopulateAlignment(TemplateTag tag, string value)
        {
            switch (value.ToUpper())
            {
                case "L":
                    tag.Justify = TemplateTagJustification.Left;
                    break;
                case "R":
                    tag.Justify = TemplateTagJustification.Right;
                    break;
                case "C":
                    tag.Justify = TemplateTagJustification.Center;
                    break;
                default: throw new Exception("Invalid Alignment \'" + value + "\' for tag " + tag.TagType);
            }
        }

        private static void PopulateTextToPrint(TemplateTag tag, string value)
        {
            tag.TextToPrint = value;
        }

        /// <summary>
        /// Matches the literal four-character separator ^||^ between alternatives. One instance is
        /// shared by every call.
        /// </summary>
        static readonly Regex TemplateOrSeparatorRegex = new Regex(@"\^\|\|\^");
    }
}
