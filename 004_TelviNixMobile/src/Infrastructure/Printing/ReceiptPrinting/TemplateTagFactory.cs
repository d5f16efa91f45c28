/*
 * Parses the pipe-delimited receipt template tag language into TemplateTag objects. CreateTagFrom
 * first splits the input on the "^||^" separator into a primary tag and any fallback tags. It then
 * splits each segment on '|', so column 0 names the tag type and the other columns are read by
 * position. The tag type selects one of several Create...From builders; most go through
 * CreateTagCore to set the type before filling type-specific columns with the Populate helpers.
 * Parsing problems are not thrown to the caller: they are appended to the shared Errors list, and
 * a segment that cannot be parsed yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting
{
    /// <summary>
    /// This class parses the string based encoded template language into a tag object.
    /// </summary>
    public class TemplateTagFactory
    {
        /// <summary>
        /// Returns the error list field itself, not a copy. Nothing in this class clears it, so
        /// messages from every parse on the same instance accumulate.
        /// </summary>
        public List<string> Errors => _errors;

        /// <summary>
        /// Typed wrapper over CreateTagFrom. The as-cast returns null both when parsing fails and
        /// when the built tag is not a T, for example asking for a DynamicFormFieldTemplateTag when
        /// column 0 is Literal, which builds a plain TemplateTag.
        /// </summary>
        public T CreateTagFrom<T>(string tagContent)
            where T : TemplateTag, new()
        {
            return CreateTagFrom(tagContent) as T;
        }

        /// <summary>
        /// Entry point for one template tag. Example: "Literal|0|12|L|Total^||^Literal|0|10|L|Tot"
        /// splits into two segments. The first becomes the returned Literal tag (start 0, size 12,
        /// left, text "Total"); the second is parsed the same way and attached as its fallback.
        /// </summary>
        public TemplateTag CreateTagFrom(string tagContent)
        {
            // The separator split must come before the per-segment split on '|', because the
            // separator contains pipes that would otherwise be read as empty columns.
            var tagContentLines = TemplateOrSeparatorRegex.Split(tagContent);

            // Regex.Split returns at least one element, so index 0 exists even for empty input. If
            // the primary segment cannot be parsed, the whole result is null and its fallbacks are
            // never parsed.
            var primaryTag = CreateOneTagFrom(tagContentLines[0]);
            if (primaryTag == null)
            {
                return null;
            }

            // Fallback segments that fail to parse are dropped from the tag, though their errors
            // stay in Errors. A primary can therefore end up with fewer fallbacks than there are
            // separators in the input.
            tagContentLines.Skip(1)
                .Select(CreateOneTagFrom)
                .Where(t => t != null)
                .Each(t => primaryTag.FallbackTags.Add(t));

            return primaryTag;
        }

        /// <summary>
        /// Parses a single segment that contains no separators. Failures in any builder, including
        /// exceptions, are caught here and recorded as text in Errors, and the method returns null
        /// instead.
        /// </summary>
        private TemplateTag CreateOneTagFrom(string tagContent)
        {
            try
            {
                // Column 0 is the tag type. The other columns are positional, and their meaning
                // depends on which builder the type selects.
                var tagColumns = tagContent.Split('|');
                var tagType = tagColumns[0];

                // The match ignores case, so "literal" and "LITERAL" are both accepted. An unknown
                // name goes to the else branch and records "Invalid Tag Type".
                if (Enum.TryParse(typeof(TemplateTagTypes), tagType, true, out var parsedTagType))
                {
                    // These content tags share the basic layout handled by CreateBasicTagFrom:
                    // type, start position, size, alignment, text. Because this check runs first,
                    // these types never reach the column-count fallbacks further down, even when
                    // they have exactly 4 or 5 columns.
                    if (TemplateTagTypes.Literal.Matches(tagType) ||
                        TemplateTagTypes.SectionHeader.Matches(tagType) ||
                        TemplateTagTypes.SignerName.Matches(tagType) ||
                        TemplateTagTypes.HolderStr.Matches(tagType) ||
                        TemplateTagTypes.DeliveredNotScannedAssets.Matches(tagType) ||
                        TemplateTagTypes.ReturnedNotScannedAssets.Matches(tagType) ||
                        TemplateTagTypes.NotScannedsByTypeSummary.Matches(tagType) ||
                        TemplateTagTypes.DeliveredAssets.Matches(tagType) ||
                        TemplateTagTypes.ReturnedAssets.Matches(tagType) ||
                        TemplateTagTypes.UniqueDeliveredSummary.Matches(tagType) ||
                        TemplateTagTypes.UniqueReturnedSummary.Matches(tagType) ||
                        TemplateTagTypes.Items.Matches(tagType) ||
                        TemplateTagTypes.DeliveredItems.Matches(tagType) ||
                        TemplateTagTypes.ReturnedItems.Matches(tagType) ||
                        TemplateTagTypes.AssetItems.Matches(tagType) ||
                        TemplateTagTypes.NotScannedAssetItems.Matches(tagType) ||
                        TemplateTagTypes.UniqueAssetItems.Matches(tagType) ||
                        TemplateTagTypes.HardGoodItems.Matches(tagType) ||
                        TemplateTagTypes.DeliveredAssetsByProductCode.Matches(tagType) ||
                        TemplateTagTypes.DeliveredAssetsByProductCodeCompanyOwned.Matches(tagType) ||
                        TemplateTagTypes.DeliveredAssetsByProductCodeCustomerOwned.Matches(tagType) ||
                        TemplateTagTypes.ReturnedAssetsByProductCode.Matches(tagType) ||
                        TemplateTagTypes.ReturnedAssetsByProductCodeCompanyOwned.Matches(tagType) ||
                        TemplateTagTypes.ReturnedAssetsByProductCodeCustomerOwned.Matches(tagType) ||
                        TemplateTagTypes.DeliveredHardGoodsByProductCode.Matches(tagType) ||
                        TemplateTagTypes.DangerousGoodsDeclaration.Matches(tagType) ||
                        TemplateTagTypes.OrderCharges.Matches(tagType) ||
                        TemplateTagTypes.ServiceItems.Matches(tagType) ||
                        TemplateTagTypes.BulkDeliveries.Matches(tagType) ||
                        TemplateTagTypes.BulkDeliveriesHeader.Matches(tagType) ||
                        TemplateTagTypes.Payments.Matches(tagType) ||
                        TemplateTagTypes.CashOrder.Matches(tagType) ||
                        TemplateTagTypes.PricingRequired.Matches(tagType) ||
                        TemplateTagTypes.CarrierName.Matches(tagType) ||
                        TemplateTagTypes.CarrierTaxId.Matches(tagType) ||
                        TemplateTagTypes.PaymentNotes.Matches(tagType) ||
                        TemplateTagTypes.Invoice.Matches(tagType) ||
                        TemplateTagTypes.HolderName.Matches(tagType) ||
                        TemplateTagTypes.CurrentDate.Matches(tagType) ||
                        TemplateTagTypes.CompletedPayments.Matches(tagType) ||
                        TemplateTagTypes.CompletedCashPayments.Matches(tagType) ||
                        TemplateTagTypes.CompletedCheckPayments.Matches(tagType) ||
                        TemplateTagTypes.ElectronicGuideNumbers.Matches(tagType) ||
                        TemplateTagTypes.TruckInventoryLineItems.Matches(tagType) ||
                        TemplateTagTypes.VehicleNumber.Matches(tagType) ||
                        TemplateTagTypes.DriverNumber.Matches(tagType) ||
                        TemplateTagTypes.BranchLocationMId.Matches(tagType) ||
                        TemplateTagTypes.ProperShippingName.Matches(tagType) ||
                        TemplateTagTypes.Package.Matches(tagType) ||
                        TemplateTagTypes.LotsByCompositeProductCode.Matches(tagType))
                    {
                        return CreateBasicTagFrom(tagColumns);
                    }

                    // Each specialised type below has its own builder because its columns mean
                    // something different. For example, a Template tag reads size from column 1,
                    // while a basic tag reads start position there.
                    if (TemplateTagTypes.DynamicFormField.Matches(tagType))
                    {
                        return CreateDynamicFormTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.DynamicFormSignatureField.Matches(tagType))
                    {
                        return CreateDynamicFormSignatureTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.Template.Matches(tagType))
                    {
                        return CreateTemplateTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.Signature.Matches(tagType))
                    {
                        return CreateSignatureTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.Font.Matches(tagType))
                    {
                        return CreateFontTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.PrinterFont.Matches(tagType))
                    {
                        return CreatePrinterFontTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.PrinterLineHeight.Matches(tagType))
                    {
                        return CreatePrinterLineHeightTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.CodePage.Matches(tagType))
                    {
                        return CreateCodePageTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.Logo.Matches(tagType))
                    {
                        return CreateLogoTagFrom(tagColumns);
                    }

                    // Layout tags such as line spacing, body and carriage return read only a size,
                    // from column 1.
                    if (IsTagWithOnlySizeProperty(tagType))
                    {
                        return CreateSizeOnlyTagFrom(tagColumns);
                    }

                    if (TemplateTagTypes.Barcode.Matches(tagType))
                    {
                        return CreateBarcodeTagFrom(tagColumns);
                    }

                    // Identifier lists and serial number lists both use the delimiter layout. Its
                    // column 3 is text and column 4 is the delimiter, with no alignment column.
                    if (TemplateTagTypes.ItemIdentifiers.Matches(tagType))
                    {
                        return CreateTagWithDelimiterFrom(tagColumns);
                    }

                    if (TemplateTagTypes.ItemSerialNumbers.Matches(tagType))
                    {
                        return CreateTagWithDelimiterFrom(tagColumns);
                    }

                    // Any valid tag type not matched above is built purely by column count:
                    // exactly 4 columns gives a field tag and exactly 5 gives a formatted tag. Any
                    // other count falls through to return null without adding an error, so such a
                    // segment disappears with no message.
                    if (IsFieldBasedTag(tagColumns))
                    {
                        return CreateFieldTagFrom(tagColumns);
                    }

                    if (IsFormattedTag(tagColumns))
                    {
                        return CreateFormattedTagFrom(tagColumns);
                    }
                }
                else
                {
                    // The raw text is included so a misspelled type is visible in the message.
                    _errors.Add("Invalid Tag Type " + tagType);
                }
            }
            catch (Exception e)
            {
                // Any exception from a builder is stored as its full ToString text, including the
                // stack trace. The caller still gets null rather than an exception.
                _errors.Add(e.ToString());
            }

            // Reached after a recorded error or an unmatched column count.
            return null;
        }

        /// <summary>
        /// Five columns: type, start, size, alignment, format string.
        /// </summary>
        private static bool IsFormattedTag(string[] tagColumns)
        {
            return tagColumns.Length == 5;
        }

        /// <summary>
        /// Four columns: type, start, size, alignment.
        /// </summary>
        private static bool IsFieldBasedTag(string[] tagColumns)
        {
            return tagColumns.Length == 4;
        }

        /// <summary>
        /// Types whose only setting is a size; these are built by CreateSizeOnlyTagFrom.
        /// </summary>
        private bool IsTagWithOnlySizeProperty(string tagType)
        {
            return TemplateTagTypes.Linespacing.Matches(tagType) ||
                   TemplateTagTypes.Body.Matches(tagType) ||
                   TemplateTagTypes.Cr.Matches(tagType) ||
                   TemplateTagTypes.SectionHeaderCr.Matches(tagType) ||
                   TemplateTagTypes.Space.Matches(tagType) ||
                   TemplateTagTypes.ReverseLinefeed.Matches(tagType);
        }

        /// <summary>
        /// Non-generic form of the core builder, producing a plain TemplateTag. Builders whose
        /// result needs no subclass-only properties use it.
        /// </summary>
        private TemplateTag CreateTagCore(
            string[] tagColumns, Action<TemplateTag> populateTagFields = null)
        {
            return CreateTagCore<TemplateTag>(tagColumns, populateTagFields);
        }

        /// <summary>
        /// Shared construction path: creates an empty T, sets TagType from column 0, then lets the
        /// caller's callback fill the remaining columns.
        /// </summary>
        private T CreateTagCore<T>(
            string[] tagColumns, Action<T> populateTagFields = null)
            where T : TemplateTag, new()
        {
            var tagToReturn = new T();
            // Must run before the callback, because the Populate helpers include tag.TagType in
            // their error messages. If the type were set afterwards, those messages would show the
            // enum's default value.
            PopulateTagType(tagToReturn, tagColumns[0]);

            // With no callback, the tag carries only its type.
            populateTagFields?.Invoke(tagToReturn);

            return tagToReturn;
        }

        /// <summary>
        /// Column 1 is kept as the raw code page string, with no validation.
        /// </summary>
        private TemplateTag CreateCodePageTagFrom(string[] tagColumns)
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
        /// Logo layout: column 1 is start position, 2 is top margin, 3 is bottom margin. There is
        /// no size column.
        /// </summary>
        private LogoTemplateTag CreateLogoTagFrom(string[] tagColumns)
        {
            return CreateTagCore<LogoTemplateTag>(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateStartPosition(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    PopulateTopMargin(tag, tagColumns[2]);
                });

                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    PopulateBottomMargin(tag, tagColumns[3]);
                });
            });
        }

        /// <summary>
        /// Font layout: column 1 is size, column 2 is the font code kept as raw text.
        /// </summary>
        private TemplateTag CreateFontTagFrom(string[] tagColumns)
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
        /// Same as a Font tag, plus column 3 naming the printer language. An unrecognised name
        /// leaves PrinterType null rather than recording an error.
        /// </summary>
        private TemplateTag CreatePrinterFontTagFrom(string[] tagColumns)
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
        /// Column 1 is the line height, stored in Size. Column 2 is the printer language, null when
        /// not recognised.
        /// </summary>
        private TemplateTag CreatePrinterLineHeightTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateSize(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    tag.PrinterType = GetPrinterType(tagColumns[2]);
                });
            });
        }

        /// <summary>
        /// Case-insensitive enum lookup that never adds to Errors. Null means no printer language
        /// was given or recognised.
        /// </summary>
        private PrinterLanguage? GetPrinterType(string columnValue)
        {
            if (Enum.TryParse(columnValue, true, out PrinterLanguage parsedPrinterLanguage))
            {
                return parsedPrinterLanguage;
            }

            return null;
        }


        /// <summary>
        /// Signature layout: column 1 is start position, 2 is height, 3 is top margin, 4 is bottom
        /// margin. PopulateHeight takes an ImageTemplateTag, so SignatureTemplateTag must derive
        /// from it.
        /// </summary>
        private SignatureTemplateTag CreateSignatureTagFrom(string[] tagColumns)
        {
            return CreateTagCore<SignatureTemplateTag>(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateStartPosition(tag, tagColumns[1]);
                });
                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    PopulateHeight(tag, tagColumns[2]);
                });
                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    PopulateTopMargin(tag, tagColumns[3]);
                });
                tagColumns.ExecuteIfElementExistsAt(4, () =>
                {
                    PopulateBottomMargin(tag, tagColumns[4]);
                });
            });
        }

        /// <summary>
        /// Reads only column 1, as the size; any extra columns are ignored.
        /// </summary>
        private TemplateTag CreateSizeOnlyTagFrom(string[] tagColumns)
        {
            return CreateTagCore(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateSize(tag, tagColumns[1]);
                });
            });
        }

        /// <summary>
        /// Basic layout used by the long list of content tags: column 1 is start position, 2 is
        /// size, 3 is the alignment letter, 4 is the text to print. Example:
        /// "Literal|0|12|C|Thanks" gives start 0, size 12, centered, text "Thanks".
        /// </summary>
        private TemplateTag CreateBasicTagFrom(string[] tagColumns)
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
        /// Same positions as the basic layout except column 4, which is parsed as the integer id of
        /// a form field instead of text.
        /// </summary>
        private DynamicFormFieldTemplateTag CreateDynamicFormTagFrom(string[] tagColumns)
        {
            return CreateTagCore<DynamicFormFieldTemplateTag>(tagColumns, tag =>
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
                    PopulateFormFieldId(tag, tagColumns[4]);
                });
            });
        }

        /// <summary>
        /// Signature layout extended with column 5 as the form field id. The type must be both an
        /// ImageTemplateTag and an IDynamicFormFieldTemplateTag, since it is passed to
        /// PopulateHeight and PopulateFormFieldId.
        /// </summary>
        private DynamicFormSignatureFieldTemplateTag CreateDynamicFormSignatureTagFrom(string[] tagColumns)
        {
            return CreateTagCore<DynamicFormSignatureFieldTemplateTag>(tagColumns, tag =>
            {
                tagColumns.ExecuteIfElementExistsAt(1, () =>
                {
                    PopulateStartPosition(tag, tagColumns[1]);
                });

                tagColumns.ExecuteIfElementExistsAt(2, () =>
                {
                    PopulateHeight(tag, tagColumns[2]);
                });

                tagColumns.ExecuteIfElementExistsAt(3, () =>
                {
                    PopulateTopMargin(tag, tagColumns[3]);
                });

                tagColumns.ExecuteIfElementExistsAt(4, () =>
                {
                    PopulateBottomMargin(tag, tagColumns[4]);
                });

                tagColumns.ExecuteIfElementExistsAt(5, () =>
                {
                    PopulateFormFieldId(tag, tagColumns[5]);
                });
            });
        }

        /// <summary>
        /// Delimiter layout: column 1 is start position, 2 is size, 3 is text, 4 is the delimiter.
        /// The delimiter is kept verbatim, so it can be any text except a pipe, which would start
        /// another column.
        /// </summary>
        private TemplateTagWithDelimiter CreateTagWithDelimiterFrom(string[] tagColumns)
        {
            return CreateTagCore<TemplateTagWithDelimiter>(tagColumns, tag =>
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

                tagColumns.ExecuteIfElementExistsAt(4, () =>
                {
                    tag.Delimiter = tagColumns[4];
                });
            });
        }

        /// <summary>
        /// Indexes columns 1 to 3 directly without checking. Callers reach it only after a column
        /// count of 4 or 5 is confirmed, so those indexes exist.
        /// </summary>
        private TemplateTag CreateFieldTagFrom(string[] tagColumns)
        {
            var tagToReturn = new TemplateTag();
            // Sets the type first, in the same order as CreateTagCore, so the Populate error
            // messages name the right tag.
            PopulateTagType(tagToReturn, tagColumns[0]);
            PopulateStartPosition(tagToReturn, tagColumns[1]);
            PopulateSize(tagToReturn, tagColumns[2]);
            PopulateAlignment(tagToReturn, tagColumns[3]);

            return tagToReturn;
        }

        /// <summary>
        /// Builds the four field columns through CreateFieldTagFrom, then stores column 4 as
        /// FormatString rather than TextToPrint.
        /// </summary>
        private TemplateTag CreateFormattedTagFrom(string[] tagColumns)
        {
            var tagToReturn = CreateFieldTagFrom(tagColumns);
            tagToReturn.FormatString = tagColumns[4];

            return tagToReturn;
        }

        /// <summary>
        /// Template layout: column 1 is size, column 2 is text. The text is stored as TextToPrint
        /// with no interpretation here.
        /// </summary>
        private TemplateTag CreateTemplateTagFrom(string[] tagColumns)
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
        /// Barcode layout: column 1 is start position, 2 is size, 3 is text, 4 is top margin, 5 is
        /// bottom margin.
        /// </summary>
        private TemplateTag CreateBarcodeTagFrom(string[] tagColumns)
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

                tagColumns.ExecuteIfElementExistsAt(4, () =>
                {
                    PopulateTopMargin(tag, tagColumns[4]);
                });

                tagColumns.ExecuteIfElementExistsAt(5, () =>
                {
                    PopulateBottomMargin(tag, tagColumns[5]);
                });
            });
        }

        /// <summary>
        /// Enum.Parse throws on an unknown name, so the failure is caught and recorded, and TagType
        /// keeps its default. CreateOneTagFrom has already accepted column 0 with the same
        /// case-insensitive parse, so this does not fail on that path.
        /// </summary>
        private void PopulateTagType(TemplateTag tag, string value)
        {
            try
            {
                tag.TagType = (TemplateTagTypes)Enum.Parse(typeof(TemplateTagTypes), value, true);
            }
            catch (Exception)
            {
                _errors.Add("Invalid Tag Type " + value);
            }
        }

        /// <summary>
        /// Like the other integer helpers, an unparseable value records an error but still assigns.
        /// int.TryParse sets its output to 0 on failure, so "abc" gives StartPosition 0 plus an
        /// error.
        /// </summary>
        private void PopulateStartPosition(TemplateTag tag, string value)
        {
            if (int.TryParse(value, out int intValue) == false)
            {
                _errors.Add($"Invalid start position '{value}' for Tag '{tag.TagType.ToString()}'");
            }

            tag.StartPosition = intValue;
        }

        /// <summary>
        /// Size follows the same rule: "" or "12a" records an error and sets Size to 0. A value
        /// beyond int range, such as "3000000000", also fails to parse and becomes 0.
        /// </summary>
        private void PopulateSize(TemplateTag tag, string value)
        {
            if (int.TryParse(value, out int intValue) == false)
            {
                _errors.Add($"Invalid size '{value}' for Tag '{tag.TagType.ToString()}'");
            }

            tag.Size = intValue;
        }

        /// <summary>
        /// Height uses the same parse-or-zero rule. The parameter type limits it to image tags such
        /// as signatures.
        /// </summary>
        private void PopulateHeight(ImageTemplateTag tag, string value)
        {
            if (int.TryParse(value, out int intValue) == false)
            {
                _errors.Add($"Invalid height value '{value}' for Tag '{tag.TagType.ToString()}'");
            }

            tag.Height = intValue;
        }

        /// <summary>
        /// Bottom margin follows the same parse-or-zero rule, with its own error text.
        /// </summary>
        private void PopulateBottomMargin(TemplateTag tag, string value)
        {
            if (int.TryParse(value, out int intValue) == false)
            {
                _errors.Add($"Invalid value '{value}' for the bottom margin on Tag '{tag.TagType.ToString()}'");
            }

            tag.BottomMargin = intValue;
        }

        /// <summary>
        /// Top margin follows the same parse-or-zero rule, with its own error text.
        /// </summary>
        private void PopulateTopMargin(TemplateTag tag, string value)
        {
            if (int.TryParse(value, out int intValue) == false)
            {
                _errors.Add($"Invalid value '{value}' for the top margin on Tag '{tag.TagType.ToString()}'");
            }

            tag.TopMargin = intValue;
        }

        /// <summary>
        /// Accepts one letter per alignment in any case, because the value is upper-cased first;
        /// "c" gives Center.
        /// </summary>
        private void PopulateAlignment(TemplateTag tag, string value)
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
                // Unlike the integer helpers, an invalid value leaves Justify unchanged instead of
                // assigning a fallback.
                default:
                    _errors.Add($"Invalid Alignment '{value}' for tag {tag.TagType}. The only values allowed are: L,R,C.");
                    break;
            }
        }

        /// <summary>
        /// Static because it records no errors; any column text is accepted as the text to print.
        /// </summary>
        private static void PopulateTextToPrint(TemplateTag tag, string value)
        {
            tag.TextToPrint = value;
        }

        /// <summary>
        /// Shared by both dynamic form builders through the interface. A non-numeric id records an
        /// error and, by the same TryParse rule, sets FormFieldId to 0.
        /// </summary>
        private void PopulateFormFieldId(IDynamicFormFieldTemplateTag tag, string value)
        {
            if (int.TryParse(value, out int result) == false)
            {
                _errors.Add(
                    $@"Cannot create DynamicFormFieldTemplateTag: unable to parse the second value into a integer to use as the form field id.");
            }

            tag.FormFieldId = result;
        }

        /// <summary>
        /// Shared by every call on this instance and exposed through Errors.
        /// </summary>
        private readonly List<string> _errors = new List<string>();
        /// <summary>
        /// Matches the literal four-character separator "^||^"; the caret and the pipes are escaped
        /// because both are regex metacharacters. Being static, one instance is shared by all
        /// factories.
        /// </summary>
        private static readonly Regex TemplateOrSeparatorRegex = new Regex("\\^\\|\\|\\^");
    }
}
