/*
 * Turns a parsed thermal-print template into a flat list of PrintableLine objects, adding page
 * breaks, blank padding and repeated headers and footers. GetPrintableLines drives the work. It
 * splits the header, body and footer tag lists into tag lines at carriage-return tags, replacing
 * list tags with the template's matching tag lists. GetFormattedLines then turns each tag line
 * into printable lines, word-wrapping text into fixed columns and attaching logos, signatures,
 * barcodes and QR codes. The body is laid out page by page, with currentLineIndex holding the
 * height used so far on the current page. The template's header and footer lists are changed in
 * place when logo tags are wrapped in line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    /// <summary>
    /// Each GetPrintableLines call resets currentLineIndex. Its first call also inserts Cr tags
    /// into the template's header and footer lists.
    /// </summary>
    public class PrintLayoutEngine
    {
        private readonly TemplateDocument template;
        /// <summary>
        /// Height given to every PrintableLine this class creates.
        /// </summary>
        private readonly int lineHeight;
        /// <summary>
        /// Characters after which GetWordWrappedLines may end a wrapped line; the character stays
        /// on the earlier line.
        /// </summary>
        private readonly char[] breakableChars = { ' ', ',', '\t', '-' };
        /// <summary>
        /// Tag types that close a tag line in SplitOnTagTypes; GetFormattedLines treats the same
        /// two types as line breaks.
        /// </summary>
        private readonly TemplateTagTypes[] breakingTagTypes = new[]
        {
            TemplateTagTypes.Cr,
            TemplateTagTypes.SectionHeaderCr
        };
        /// <summary>
        /// Multiplier from a barcode tag's Size to the printed barcode height; it is 1 when the
        /// engine is built from a bare line height.
        /// </summary>
        private readonly int barcodeConversionFactor;
        private readonly PrintImageSettings imageSettings;
        /// <summary>
        /// Running height, in lines, used on the current page including the header.
        /// GetLinesRemainingOnPage reads it, and it is reset to the header height after each page
        /// break.
        /// </summary>
        private int currentLineIndex;
        /// <summary>
        /// Resolved from the IoC container at construction and used to turn logo and signature
        /// bytes into bitmaps.
        /// </summary>
        private readonly IPrintBitmapFactory printBitmapFactory = IoC.Resolve<IPrintBitmapFactory>();

        /// <summary>
        /// Takes line height, barcode factor and image settings from the print format.
        /// </summary>
        public PrintLayoutEngine(TemplateDocument template, PrintDocumentFormat printDocumentFormat)
        {
            this.template = template;
            barcodeConversionFactor = printDocumentFormat.BarcodeConversionFactor;
            lineHeight = printDocumentFormat.LineHeight;
            imageSettings = printDocumentFormat.ImageSettings;
        }

        /// <summary>
        /// Uses default image settings and a barcode factor of 1, so a barcode tag's Size is used
        /// as its height unchanged.
        /// </summary>
        public PrintLayoutEngine(TemplateDocument template, int lineHeight)
        {
            this.template = template;
            this.lineHeight = lineHeight;
            barcodeConversionFactor = 1;
            imageSettings = PrintImageSettings.Default();
        }

        /// <summary>
        /// Output order is: a cloned header, then body lines with page breaks, then the final
        /// footer and info footer. When both LinesPerPage and LinesInBody are 0, pagination is off
        /// and the body follows the header unbroken.
        /// </summary>
        public List<PrintableLine> GetPrintableLines()
        {
            // The remaining-lines arithmetic below has no meaning for a negative page length, so
            // it is rejected up front.
            if (template.LinesPerPage < 0)
            {
                throw new ArgumentException("Document lines per page must be 0 or greater.", "linesPerPage");
            }

            var lines = new List<PrintableLine>();
            const TemplateTagTypes logoTagType = TemplateTagTypes.Logo;
            // Inserting Cr tags around each logo before splitting puts every logo on a tag line of
            // its own.
            SurroundTagWithLineBreak(template.Header, logoTagType);
            SurroundTagWithLineBreak(template.Footer, logoTagType);
            // Each tag line yields zero or more printable lines, and SelectMany keeps them in
            // order.
            var formattedHeaderLines = new List<PrintableLine>(SplitOnTagTypes(template.Header, breakingTagTypes).SelectMany(GetFormattedLines));
            var formattedFooterLines = new List<PrintableLine>(SplitOnTagTypes(template.Footer, breakingTagTypes).SelectMany(GetFormattedLines));
            var formattedBodyLines = new List<PrintableLine>(SplitOnTagTypes(template.Body, breakingTagTypes).SelectMany(GetFormattedLines));

            // The first page gets a copy of the header, so the original header lines stay
            // unflagged for cloning onto later pages.
            lines.AddRange(Clone(formattedHeaderLines));
            currentLineIndex = lines.Count - lines.Sum(x => x.ReverseLineFeeds);

            var printedHeaderLinesCount = formattedHeaderLines.Sum(l => l.AdjustedHeightInLines);
            // Page accounting uses the header's total AdjustedHeightInLines as the starting
            // height.
            currentLineIndex = printedHeaderLinesCount;
            var printedFooterLinesCount = formattedFooterLines.Sum(l => l.AdjustedHeightInLines);
            // Reserves room for the version/page footer. Each of its lines counts as one, and a
            // line with reverse line feeds subtracts that many. With no DocumentVersion, the list
            // is empty and this is 0.
            var documentInfoFooterLineCount = GetDocumentInfoFooterLines(0).Sum(x => x.ReverseLineFeeds > 0 ? -x.ReverseLineFeeds : 1);

            // With LinesInBody set, the body gets a fixed number of lines whatever the header and
            // footer sizes. Otherwise it gets what LinesPerPage leaves after the header, footer
            // and info footer. Example: LinesPerPage 40, header 5, footer 3 and info footer 2,
            // right after the header, give 40 - 5 - 3 - 2 = 30.
            int GetLinesRemainingOnPage()
            {
                if (template.LinesInBody > 0)
                {
                    // currentLineIndex minus the header height is the body height used so far on
                    // this page; LinesInBody 20 with 12 used leaves 8.
                    return template.LinesInBody - (currentLineIndex - printedHeaderLinesCount);
                }

                return template.LinesPerPage - currentLineIndex - printedFooterLinesCount - documentInfoFooterLineCount;
            }
            var pageNumber = 1;

            foreach (var formattedBodyLine in formattedBodyLines)
            {
                if (template.LinesPerPage != 0 || template.LinesInBody != 0)
                {
                    var linesRemainingOnPage = GetLinesRemainingOnPage();
                    // A body line that does not fit closes the page with blank padding, the
                    // footer, the info footer with this page's number, and the next page's header.
                    // A line taller than a whole page is still added after one break. The
                    // remaining count then goes negative, and the next break adds no padding.
                    if (linesRemainingOnPage < formattedBodyLine.AdjustedHeightInLines)
                    {
                        // Padding pushes the footer down to the end of the page's body area; a
                        // count of zero or less adds nothing.
                        for (var i = 0; i < linesRemainingOnPage; i++)
                        {
                            lines.Add(CreatePrintableLine());
                        }

                        lines.AddRange(Clone(formattedFooterLines));
                        lines.AddRange(GetDocumentInfoFooterLines(pageNumber));

                        // The new-page flag goes on the first line of the next page. That is the
                        // first header line or, when the header has no height, the body line
                        // itself.
                        if (printedHeaderLinesCount > 0)
                        {
                            var clone = Clone(formattedHeaderLines);
                            clone.First().SendNewPageBeforeContent = true;
                            lines.AddRange(clone);
                        }
                        else
                        {
                            formattedBodyLine.SendNewPageBeforeContent = true;
                        }

                        // The new page already holds its header, so the count restarts at the
                        // header height.
                        currentLineIndex = printedHeaderLinesCount;
                        pageNumber++;
                    }
                }

                // Every body line is added. With pagination off, none is checked against a page
                // length.
                lines.Add(formattedBodyLine);
                currentLineIndex += formattedBodyLine.AdjustedHeightInLines;
            }
            // Fills the last page's remaining body lines before the final footer.
            var linesNeededOnPage = GetLinesRemainingOnPage();
            for (var i = 0; i < linesNeededOnPage; i++)
            {
                lines.Add(CreatePrintableLine());
            }

            // The final footer uses the original lines rather than clones; they are added nowhere
            // else.
            lines.AddRange(formattedFooterLines);
            // Pages are numbered only when paginating; otherwise the info footer shows the version
            // alone.
            lines.AddRange(GetDocumentInfoFooterLines(template.LinesPerPage != 0 || template.LinesInBody != 0 ? pageNumber : default(int?)));

            return lines;
        }

        /// <summary>
        /// Blank line at the engine's line height, used for padding and spacing and as the carrier
        /// for images, barcodes, QR codes and reverse line feeds.
        /// </summary>
        private PrintableLine CreatePrintableLine()
        {
            return new PrintableLine(lineHeight) { Text = string.Empty };
        }

        /// <summary>
        /// Each pass makes at most one tag's insertions, then the scan restarts from the start
        /// because the insertions shift indices. It stops once every matching tag has a Cr, or a
        /// list end, on both sides, since such a tag yields no insertion.
        /// </summary>
        private void SurroundTagWithLineBreak(List<TemplateTag> tags, TemplateTagTypes tagType)
        {
            bool anythingChanged;
            do
            {
                anythingChanged = false;
                for (var i = 0; i < tags.Count; i++)
                {
                    if (tags[i].TagType == tagType && SurroundOneTagWithLineBreak(tags, i))
                    {
                        anythingChanged = true;
                        break;
                    }
                }
            }
            while (anythingChanged);
        }

        private static bool SurroundOneTagWithLineBreak(List<TemplateTag> tags, int tagIndex)
        {
            const TemplateTagTypes crTagType = TemplateTagTypes.Cr;
            var anythingChanged = false;
            // The tag after is handled first, so the insertion before it, made at tagIndex, does
            // not move the index this check used. A logo at either end of the list gets no Cr on
            // that side. Only a Cr neighbour counts, so a SectionHeaderCr neighbour still gets a
            // Cr added.
            if (tagIndex + 1 < tags.Count && tags[tagIndex + 1].TagType != crTagType)
            {
                // Size 1 only ends the tag line, because GetFormattedLines adds Size - 1 = 0 blank
                // lines for it.
                tags.Insert(tagIndex + 1, new TemplateTag { TagType = crTagType, Size = 1 });
                anythingChanged = true;
            }
            if (tagIndex > 0 && tags[tagIndex - 1].TagType != crTagType)
            {
                tags.Insert(tagIndex, new TemplateTag { TagType = crTagType, Size = 1 });
                anythingChanged = true;
            }
            return anythingChanged;
        }

        /// <summary>
        /// Each page gets its own copies from PrintableLine.Clone. Setting SendNewPageBeforeContent
        /// on a page's first header line therefore leaves the formatted header lines untouched.
        /// </summary>
        private List<PrintableLine> Clone(IEnumerable<PrintableLine> lines)
        {
            return new List<PrintableLine>(lines.Select(line => line.Clone()));
        }

        /// <summary>
        /// Returns nothing when the template has no DocumentVersion. Otherwise it returns the
        /// version/page line followed by one blank line.
        /// </summary>
        private IEnumerable<PrintableLine> GetDocumentInfoFooterLines(int? pageNumber)
        {
            var lines = new List<PrintableLine>();

            if (template.DocumentVersion.HasValue()) {
                var documentInfoFooterText = GetDocumentInfoFooterText(pageNumber);
                var documentInfoFooter = CreatePrintableLine();
                documentInfoFooter.Text = documentInfoFooterText;
                lines.Add(documentInfoFooter);
                lines.Add(CreatePrintableLine());
            }

            return lines;
        }

        /// <summary>
        /// Labels come from LocalizableStrings; the page part is dropped when no page number is
        /// given.
        /// </summary>
        private string GetDocumentInfoFooterText(int? pageNumber)
        {
            if (pageNumber.HasValue)
            {
                return "{0}: {1}    {2}: {3}".FormatUsing(LocalizableStrings.Version, template.DocumentVersion, LocalizableStrings.Page, pageNumber);
            }

            return "{0}: {1}".FormatUsing(LocalizableStrings.Version, template.DocumentVersion);
        }

        /// <summary>
        /// SplitOnTagTypes ends each tag line with its break tag, so the Cr here comes after all
        /// text and image tags of the line. Text tags write into columns of shared lines: one that
        /// wraps onto three lines makes every column three lines tall. Logos, barcodes and QR codes
        /// go on the first line, and signatures are added to its Signatures list.
        /// </summary>
        private IEnumerable<PrintableLine> GetFormattedLines(IEnumerable<TemplateTag> tagLine)
        {
            var lines = new List<PrintableLine>();
            foreach (var tag in tagLine)
            {
                if (tag.TagType == TemplateTagTypes.Cr || tag.TagType == TemplateTagTypes.SectionHeaderCr)
                {
                    // A row where every text tag printed only spaces, such as fields with empty
                    // values, is dropped before any spacing lines are added.
                    lines.RemoveAll(line => line.IsTextOnlyLine && string.IsNullOrEmpty(line.Text.Trim(' ')));
                    // A Cr of Size n adds n - 1 blank lines after the content. A Cr alone on its
                    // tag line adds one more, so a bare Cr of Size 3 gives 3 blank lines.
                    for (var i = 0; i < tag.Size - 1; i++)
                    {
                        lines.Add(CreatePrintableLine());
                    }

                    if (tagLine.HasSingleItem())
                    {
                        lines.Add(CreatePrintableLine());
                    }
                    continue;
                }

                // Logo bytes are base64 in TextToPrint; when no bitmap can be built, the logo is
                // left out.
                if (tag.TagType == TemplateTagTypes.Logo && tag is LogoTemplateTag logoTag && logoTag.TextToPrint.HasValue())
                {
                    var logoPrintableLine = CreatePrintableImageFromLogoTag(logoTag);
                    if (logoPrintableLine == null)
                    {
                        continue;
                    }
                    // The image goes on the first printable line of this tag line, and FirstOrNew
                    // builds that line through CreatePrintableLine when there is none.
                    lines.FirstOrNew(CreatePrintableLine).Logo = logoPrintableLine;
                    continue;
                }

                if (IsSignatureTagType(tag) && tag is ImageTemplateTag signatureTag && signatureTag.ImageBytes != null)
                {
                    // Without its own height, a signature is three line heights tall, and several
                    // signatures can share one line through the Signatures list.
                    var printableLine = CreatePrintableImageFromSignatureTag(signatureTag, lineHeight * 3);
                    if (printableLine == null)
                    {
                        continue;
                    }
                    lines.FirstOrNew(CreatePrintableLine).Signatures.Add(printableLine);
                    continue;
                }

                if (tag.TagType == TemplateTagTypes.Barcode)
                {
                    // Barcodes are added even when their text is empty; QR codes below need
                    // TextToPrint.
                    var barcode = CreatePrintableBarcodeFrom(tag);
                    lines.FirstOrNew(CreatePrintableLine).Barcode = barcode;
                    continue;
                }

                if (tag.TagType == TemplateTagTypes.DpyQrCode || tag.TagType == TemplateTagTypes.QrCode)
                {
                    if (tag.TextToPrint.HasValue())
                    {
                        var qrCode = CreatePrintableQrCodeFrom(tag);
                        lines.FirstOrNew(CreatePrintableLine).QrCode = qrCode;
                    }
                    continue;
                }

                if (tag.TagType == TemplateTagTypes.ReverseLinefeed)
                {
                    var reverseLinefeedLine = CreatePrintableLine();
                    // tag.Size becomes the ReverseLineFeeds count of a separate blank line.
                    reverseLinefeedLine.ReverseLineFeeds = tag.Size;
                    lines.Add(reverseLinefeedLine);
                    continue;
                }

                // Null or empty text still gives one entry, so the tag's column is filled with
                // spaces below.
                var textLines = GetWordWrappedLines(tag.Size, tag.TextToPrint).ToArray();

                // Grows the shared lines so each wrapped piece has a line. On the new lines,
                // PrintPositionallyIntoString pads with spaces up to StartPosition.
                while (lines.Count < textLines.Length)
                {
                    lines.Add(CreatePrintableLine());
                }

                for (var i = 0; i < textLines.Length; i++)
                {
                    lines[i].Text = PrintPositionallyIntoString(lines[i].Text, textLines[i], tag.StartPosition, tag.Size, tag.Justify);
                }

                // Lines made taller by other tags get spaces in this tag's column, so each line's
                // text reaches at least the end of this column.
                for (var i = textLines.Length; i < lines.Count; i++)
                {
                    lines[i].Text = PrintPositionallyIntoString(lines[i].Text, Repeat(" ", tag.Size), tag.StartPosition, tag.Size, tag.Justify);
                }
            }
            return lines;
        }

        private static bool IsSignatureTagType(ITemplateTag tag)
        {
            return tag.TagType == TemplateTagTypes.Signature || tag.TagType == TemplateTagTypes.DynamicFormSignatureField;
        }

        /// <summary>
        /// Pads textToPrint to size according to the justification, then overwrites columns
        /// startIndex through startIndex + size - 1 of existingString. When the existing text is
        /// shorter, it appends after space padding instead. Example: "ABCDEFGH" with "x", start 2,
        /// size 3 and Left gives "ABx  FGH". Text longer than size is not cut: it gets no padding
        /// and pushes the kept tail right.
        /// </summary>
        private static string PrintPositionallyIntoString(string existingString, string textToPrint, int startIndex, int size, TemplateTagJustification justification)
        {
            existingString = existingString ?? "";
            var textLength = textToPrint?.Length ?? 0;
            var spaceToPad = size - textLength;

            string leftPad = "";
            string rightPad = "";
            switch (justification)
            {
                case TemplateTagJustification.Left:
                    leftPad = "";
                    rightPad = Repeat(" ", spaceToPad);
                    break;

                case TemplateTagJustification.Right:
                    leftPad = Repeat(" ", spaceToPad);
                    rightPad = "";
                    break;

                case TemplateTagJustification.Center:
                    // Odd padding puts the extra space on the right: size 6 and text "abc" give 1
                    // space left and 2 right.
                    leftPad = Repeat(" ", spaceToPad / 2);
                    rightPad = Repeat(" ", spaceToPad - leftPad.Length);
                    break;
            }

            textToPrint = "{0}{1}{2}".FormatUsing(leftPad, textToPrint, rightPad);

            // When the existing text ends at or before the column, spaces fill the gap: "AB" with
            // start 5 becomes "AB" plus three spaces, then the padded text.
            if (existingString.Length <= startIndex)
            {
                return "{0}{1}{2}".FormatUsing(existingString, Repeat(" ", startIndex - existingString.Length), textToPrint);
            }

            var endIndex = startIndex + size;
            return
                "{0}{1}{2}".FormatUsing(
                    existingString.Substring(0, startIndex),
                    textToPrint,
                    existingString.Length > endIndex ? existingString.Substring(endIndex, existingString.Length - endIndex) : String.Empty);
        }

        /// <summary>
        /// A count of zero or less gives an empty string, which is how overlong text ends up
        /// without padding.
        /// </summary>
        private static string Repeat(string text, int count)
        {
            return count > 0 ? String.Concat(Enumerable.Repeat(text, count)) : String.Empty;
        }

        /// <summary>
        /// Splits a tag list into tag lines, each ending with its break tag. List tags are replaced
        /// by the template's own tag list for that section, split recursively. The final line is
        /// always added, even when empty, and an empty line formats to nothing.
        /// </summary>
        private IEnumerable<List<TemplateTag>> SplitOnTagTypes(IEnumerable<TemplateTag> tags, params TemplateTagTypes[] tagTypesToSplitOn)
        {
            // Maps each list tag type to the template list that stands in for it; the map is
            // rebuilt on every call, including recursive ones.
            var tagTypesAndTheirListsToExpand =
                new Dictionary<TemplateTagTypes, List<TemplateTag>>
                {
                    {TemplateTagTypes.Items, template.Items},
                    {TemplateTagTypes.DeliveredItems, template.DeliveredItems},
                    {TemplateTagTypes.ReturnedItems, template.ReturnedItems},
                    {TemplateTagTypes.AssetItems, template.AssetItems},
                    {TemplateTagTypes.UniqueAssetItems, template.UniqueAssetItems},
                    {TemplateTagTypes.NotScannedAssetItems, template.NotScannedAssetItems},
                    {TemplateTagTypes.HardGoodItems, template.HardGoodItems},
                    {TemplateTagTypes.ServiceItems, template.ServiceItems},
                    {TemplateTagTypes.DeliveredAssets, template.DeliveredAssets},
                    {TemplateTagTypes.DeliveredNotScannedAssets, template.DeliveredNotScannedAssets},
                    {TemplateTagTypes.ReturnedAssets, template.ReturnedAssets},
                    {TemplateTagTypes.ReturnedNotScannedAssets, template.ReturnedNotScannedAssets},
                    {TemplateTagTypes.UniqueDeliveredSummary, template.UniqueDeliveredSummary},
                    {TemplateTagTypes.UniqueReturnedSummary, template.UniqueReturnedSummary},
                    {TemplateTagTypes.NotScannedsByTypeSummary, template.NotScannedsByTypeSummary},
                    {TemplateTagTypes.DeliveredAssetsByProductCode, template.DeliveredAssetsByProductCode},
                    {TemplateTagTypes.DeliveredAssetsByProductCodeCompanyOwned, template.DeliveredAssetsByProductCodeCompanyOwned},
                    {TemplateTagTypes.DeliveredAssetsByProductCodeCustomerOwned, template.DeliveredAssetsByProductCodeCustomerOwned},
                    {TemplateTagTypes.ReturnedAssetsByProductCode, template.ReturnedAssetsByProductCode},
                    {TemplateTagTypes.ReturnedAssetsByProductCodeCompanyOwned, template.ReturnedAssetsByProductCodeCompanyOwned},
                    {TemplateTagTypes.ReturnedAssetsByProductCodeCustomerOwned, template.ReturnedAssetsByProductCodeCustomerOwned},
                    {TemplateTagTypes.DeliveredHardGoodsByProductCode, template.DeliveredHardGoodsByProductCode},
                    {TemplateTagTypes.DangerousGoodsDeclaration, template.DangerousGoodsDeclaration},
                    {TemplateTagTypes.OrderCharges, template.OrderCharges},
                    {TemplateTagTypes.BulkDeliveries, template.BulkDeliveries},
                    {TemplateTagTypes.BulkDeliveriesHeader, template.BulkDeliveriesHeader},
                    {TemplateTagTypes.Payments, template.Payments},
                    {TemplateTagTypes.CashOrder, template.CashOrder},
                    {TemplateTagTypes.PricingRequired, template.PricingRequired},
                    {TemplateTagTypes.CompletedPayments, template.CompletedPayments},
                    {TemplateTagTypes.CompletedCashPayments, template.CompletedCashPayments},
                    {TemplateTagTypes.CompletedCheckPayments, template.CompletedCheckPayments},
                    {TemplateTagTypes.ElectronicGuideNumbers, template.ElectronicGuideNumbers},
                    {TemplateTagTypes.LotsByCompositeProductCode, template.LotsByCompositeProductCode},
                    {TemplateTagTypes.TruckInventoryLineItems, template.TruckInventoryLineItems}
                };

            var tagLines = new List<List<TemplateTag>>();
            var tagLine = new List<TemplateTag>();
            foreach (var tag in tags)
            {
                if (tagTypesAndTheirListsToExpand.TryGetValue(tag.TagType, out var templateTags))
                {
                    // The open line is closed so the list starts on a fresh line. The list tag
                    // itself is dropped, except OrderCharges and CashOrder, which also stay as a
                    // one-tag line ahead of their list.
                    tagLines.Add(tagLine);
                    tagLine = new List<TemplateTag>();
                    switch (tag.TagType)
                    {
                        case TemplateTagTypes.OrderCharges:
                        case TemplateTagTypes.CashOrder:
                            tagLines.Add(new List<TemplateTag> { tag });
                            break;
                    }

                    var expandedTags = SplitOnTagTypes(templateTags, tagTypesToSplitOn).ToList();
                    tagLines.AddRange(expandedTags);
                    continue;
                }

                // The break tag stays as the last tag of its line, so GetFormattedLines handles
                // spacing only after the line's content.
                tagLine.Add(tag);
                if (tagTypesToSplitOn.Contains(tag.TagType))
                {
                    tagLines.Add(tagLine);
                    tagLine = new List<TemplateTag>();
                }
            }
            tagLines.Add(tagLine);

            return tagLines;
        }

        /// <summary>
        /// Splits text on '\n', dropping a trailing '\r', then wraps each part to maxCharsPerLine.
        /// A line breaks after the last space, comma, tab or hyphen within the width, or after a
        /// space exactly at the width; with none, it is cut hard at the width. Example, width 10:
        /// "Hello big world" gives "Hello big" and "world", while "ABCDEFGHIJKLMN" gives
        /// "ABCDEFGHIJ" and "KLMN".
        /// </summary>
        private IEnumerable<string> GetWordWrappedLines(int maxCharsPerLine, string text)
        {
            // Null or empty text, or a width of zero or less, passes the text through as one
            // unwrapped entry.
            if (string.IsNullOrEmpty(text) || maxCharsPerLine <= 0)
            {
                return new[] { text };
            }

            var fields = text.Split('\n');
            var lines = new List<string>();
            foreach (var field in fields)
            {
                var textToWrap = field.TrimEnd('\r');
                // An empty part, as from a blank line in the text, becomes an Environment.NewLine
                // entry.
                if (textToWrap.DoesNotHaveValue())
                {
                    lines.Add(Environment.NewLine);
                    continue;
                }

                while (textToWrap.Length > 0)
                {
                    if (textToWrap.Length <= maxCharsPerLine)
                    {
                        lines.Add(textToWrap);
                        break;
                    }

                    var current = 0;
                    // The default break is a hard cut at the width, and each breakable character
                    // found in range moves the break to that character.
                    var wordBreakPosition = maxCharsPerLine - 1;
                    while (current < textToWrap.Length)
                    {
                        var next = textToWrap.IndexOfAny(breakableChars, current, textToWrap.Length - current);
                        // A space at index maxCharsPerLine is accepted even though it lies just
                        // past the line, since it is trimmed away and the full width stays usable.
                        if (next > -1 && (next < maxCharsPerLine || (next == maxCharsPerLine && textToWrap[next] == ' ')))
                        {
                            // A break character in the last column matches the default break, so
                            // the scan stops there.
                            if (next == wordBreakPosition)
                            {
                                break;
                            }

                            wordBreakPosition = next;
                            current = next + 1;
                            continue;
                        }

                        break;
                    }

                    // The break character stays on this line and trailing whitespace is trimmed,
                    // so a hyphen or comma remains but a space does not.
                    lines.Add(textToWrap.Substring(0, wordBreakPosition + 1).TrimEnd());
                    textToWrap = textToWrap.Substring(wordBreakPosition + 1);
                }
            }
            return lines;
        }

        /// <summary>
        /// Convert.FromBase64String throws FormatException on invalid base64. A null bitmap from
        /// the factory makes this return null, and GetFormattedLines skips it.
        /// </summary>
        private PrintableImage CreatePrintableImageFromLogoTag(ImageTemplateTag tag)
        {
            var data = Convert.FromBase64String(tag.TextToPrint);
            using (var bitmap = printBitmapFactory.FromByteArray(data))
            {
                if (bitmap == null)
                {
                    return null;
                }

                var hmDataFileArray = BitmapFormatter.ConvertToHexModeFormat(bitmap);
                // Built inside the using block, because Width and Height are read from the bitmap
                // before it is disposed.
                return CreatePrintableImageFrom(tag, bitmap, hmDataFileArray);
            }
        }

        private PrintableImage CreatePrintableImageFromSignatureTag(ImageTemplateTag tag, int defaultHeight)
        {
            // A tag height of 0 falls back to defaultHeight, which GetFormattedLines passes as
            // three line heights.
            var height = tag.Height.OrIfZero(defaultHeight);
            using (var bitmap = printBitmapFactory.FromByteArray(tag.ImageBytes, height))
            {
                if (bitmap == null)
                {
                    return null;
                }

                var hmDataFileArray = BitmapFormatter.ConvertToHexModeFormat(bitmap);
                return CreatePrintableImageFrom(tag, bitmap, hmDataFileArray);
            }
        }

        /// <summary>
        /// Every image's bottom margin is the tag's own plus the format's AdditionalBottomMargin.
        /// </summary>
        private PrintableImage CreatePrintableImageFrom(ImageTemplateTag tag, IBitmap bitmap, byte[] hexModeData)
        {
            return new PrintableImage
            {
                AbsolutePositionX = tag.StartPosition,
                BottomMargin = tag.BottomMargin + imageSettings.AdditionalBottomMargin,
                Height = bitmap.Height,
                HeightConversionFactor = imageSettings.HeightConversionFactor,
                HexModeData = hexModeData,
                TopMargin = tag.TopMargin,
                Width = bitmap.Width,
                TextOnlyPlaceholder = tag.TextOnlyPlaceholder
            };
        }

        /// <summary>
        /// Height is Size times barcodeConversionFactor: Size 5 with a factor of 8 gives 40.
        /// </summary>
        public PrintableBarcode CreatePrintableBarcodeFrom(TemplateTag tag)
        {
            return new PrintableBarcode
            {
                AbsolutePositionX = tag.StartPosition,
                BottomMargin = tag.BottomMargin + imageSettings.AdditionalBottomMargin,
                Height = tag.Size * barcodeConversionFactor,
                Text = tag.TextToPrint,
                TopMargin = tag.TopMargin
            };
        }

        /// <summary>
        /// A Size of 0 or less defaults to 6.
        /// </summary>
        public PrintableQrCode CreatePrintableQrCodeFrom(TemplateTag tag)
        {
            return new PrintableQrCode
            {
                AbsolutePositionX = tag.StartPosition,
                BottomMargin = tag.BottomMargin + imageSettings.AdditionalBottomMargin,
                Size = tag.Size > 0 ? tag.Size : 6,
                Text = tag.TextToPrint,
                TopMargin = tag.TopMargin
            };
        }
    }
}
