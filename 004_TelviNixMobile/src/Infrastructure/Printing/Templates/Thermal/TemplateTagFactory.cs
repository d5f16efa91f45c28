/*
 * Turns template tag text into TemplateTag objects. CreateTagFrom splits the text on the ^||^
 * separator, builds the first piece as the primary tag and adds each later piece that parses as a
 * fallback. CreateOneTagFrom splits a piece on '|', checks that the first column names a
 * TemplateTagTypes value, and picks a builder by type, or by column count for other types.
 * Builders go through CreateTagCore, which sets the type and then fills fields column by column.
 * Problems are appended to Errors rather than thrown, and a tag may still be returned with fields
 * left at 0 after an error.
 */
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

public class TemplateTagFactory
{
    /// <summary>
    /// Matches the literal four-character separator ^||^; each character is escaped because ^ and |
    /// are regex metacharacters.
    /// </summary>
    private static readonly Regex TemplateOrSeparatorRegex = new Regex(@"\^\|\|\^");

    /// <summary>
    /// Accumulates messages across every call on this instance; nothing here clears it, so callers
    /// see the errors from all tags parsed so far.
    /// </summary>
    public List<string> Errors { get; } = new List<string>();

    /// <summary>
    /// Returns null both when parsing fails and when the built tag is not a T, because of the 'as'
    /// cast.
    /// </summary>
    public T CreateTagFrom<T>(string tagContent) where T : TemplateTag, new() => 
        CreateTagFrom(tagContent) as T;
    public TemplateTag CreateTagFrom(string tagContent)
    {
        // since multiple types (even mixing templates with basic tags) are supported (either payloads or substitutes)
        var tagStrs = TemplateOrSeparatorRegex.Split(tagContent);

        // For example 'Literal|0|10|L|Hi^||^Cr|1' yields a Literal primary tag with one Cr
        // fallback. If the first piece fails, the whole tag is rejected and any fallbacks are
        // ignored.
        TemplateTag primaryTag = CreateOneTagFrom(tagStrs[0]);
        if (primaryTag == null)
        {
            return null;
        }
        
        // Fallback pieces that fail to parse are dropped here; only their error message, if one
        // was recorded, is kept in Errors.
        foreach (var t in tagStrs.Skip(1).Select(CreateOneTagFrom).Where(t => t != null))
        {
            primaryTag.FallbackTags.Add(t);
        }
        return primaryTag;
    }

    /// <summary>
    /// Returns null on an unknown type, on a valid type with no matching builder and an unexpected
    /// column count, or on any exception while building; only the first and last of these record an
    /// error.
    /// </summary>
    private TemplateTag CreateOneTagFrom(string tagContent)
    {
        try
        {
            // Column 0 is the tag type; the meaning of the later columns depends on which builder
            // is chosen below.
            var columns = tagContent.Split('|');
            var tagType = columns[0];
            // Enum.TryParse ignores case here and accepts numeric text as well as names.
            if (!Enum.TryParse(typeof(TemplateTagTypes), tagType, ignoreCase: true, out _))
            {
                this.Errors.Add($"Invalid Tag Type {tagType}");
                return null;
            }

            // These types share the basic layout type|start|size|alignment|text, and
            // CreateBasicTagFrom reads each later column through ExecuteIfElementExistsAt.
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
                TemplateTagTypes.CompanyTaxId.Matches(tagType) ||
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
                TemplateTagTypes.LotsByCompositeProductCode.Matches(tagType)
                )
            {
                // Example: 'Literal|5|20|C|Total' gives StartPosition 5, Size 20, Justify Center
                // and TextToPrint 'Total'.
                return CreateBasicTagFrom(columns);
            }

            // Dynamic form tags, templates, signatures, fonts, code pages and logos each have
            // their own column layout below.
            if (TemplateTagTypes.DynamicFormField.Matches(tagType))
            {
                return CreateDynamicFormTagFrom(columns);
            }

            if (TemplateTagTypes.DynamicFormSignatureField.Matches(tagType))
            {
                return CreateDynamicFormSignatureTagFrom(columns);
            }

            if (TemplateTagTypes.Template.Matches(tagType))
            {
                return CreateTemplateTagFrom(columns);
            }

            if (TemplateTagTypes.Signature.Matches(tagType))
            {
                return CreateSignatureTagFrom(columns);
            }

            if (TemplateTagTypes.Font.Matches(tagType))
            {
                return CreateFontTagFrom(columns);
            }

            if (TemplateTagTypes.PrinterFont.Matches(tagType))
            {
                return CreatePrinterFontTagFrom(columns);
            }

            if (TemplateTagTypes.PrinterLineHeight.Matches(tagType))
            {
                return CreatePrinterLineHeightTagFrom(columns);
            }

            if (TemplateTagTypes.CodePage.Matches(tagType))
            {
                return CreateCodePageTagFrom(columns);
            }

            if (TemplateTagTypes.Logo.Matches(tagType))
            {
                return CreateLogoTagFrom(columns);
            }

            // Linespacing, Body, Cr, SectionHeaderCr, Space and ReverseLinefeed take only a size
            // in column 1.
            if (IsTagWithOnlySizeProperty(tagType))
            {
                return CreateSizeOnlyTagFrom(columns);
            }

            if (TemplateTagTypes.Barcode.Matches(tagType))
            {
                return CreateBarcodeTagFrom(columns);
            }

            if (TemplateTagTypes.QrCode.Matches(tagType))
            {
                return CreateQrCodeTagFrom(columns);
            }

            // ItemIdentifiers, ItemSerialNumbers and FullItemIdentifiers share one layout: start,
            // size, text and a delimiter in column 4.
            if (TemplateTagTypes.ItemIdentifiers.Matches(tagType))
            {
                return CreateTagWithDelimiterFrom(columns);
            }

            if (TemplateTagTypes.ItemSerialNumbers.Matches(tagType))
            {
                return CreateTagWithDelimiterFrom(columns);
            }

            if (TemplateTagTypes.FullItemIdentifiers.Matches(tagType))
            {
                return CreateTagWithDelimiterFrom(columns);
            }

            // Any other valid type is recognised by column count alone: four columns make a field
            // tag and five make a formatted tag.
            if (IsFieldBasedTag(columns))
            {
                return CreateFieldTagFrom(columns);
            }

            if (IsFormattedTag(columns))
            {
                return CreateFormattedTagFrom(columns);
            }

            // Other column counts produce no tag and add no error, so the caller only sees a null.
            return null;
        }
        catch (Exception e)
        {
            // Any exception while building becomes an error entry holding the full exception text,
            // and the piece yields null.
            Errors.Add(e.ToString());
            return null;
        }
    }

    /// <summary>
    /// Five columns: the field layout plus a format string in column 4.
    /// </summary>
    private static bool IsFormattedTag(string[] tagColumns)
    {
        return tagColumns.Length == 5;
    }

    /// <summary>
    /// Four columns: type, start position, size and alignment.
    /// </summary>
    private static bool IsFieldBasedTag(string[] tagColumns)
    {
        return tagColumns.Length == 4;
    }

    private bool IsTagWithOnlySizeProperty(string tagType)
    {
        return
            TemplateTagTypes.Linespacing.Matches(tagType) ||
            TemplateTagTypes.Body.Matches(tagType) ||
            TemplateTagTypes.Cr.Matches(tagType) ||
            TemplateTagTypes.SectionHeaderCr.Matches(tagType) ||
            TemplateTagTypes.Space.Matches(tagType) ||
            TemplateTagTypes.ReverseLinefeed.Matches(tagType);
    }

    /// <summary>
    /// Non-generic shortcut for plain TemplateTag results; builders that need a subtype call the
    /// generic overload directly.
    /// </summary>
    private TemplateTag CreateTagCore(string[] tagColumns, Action<TemplateTag> populateTagFields = null)
    {
        return CreateTagCore<TemplateTag>(tagColumns, populateTagFields);
    }
    private T CreateTagCore<T>(string[] tagColumns, Action<T> populateTagFields = null) where T : TemplateTag, new()
    {
        // new T() relies on the parameterless constructor, which gives every tag an empty
        // FallbackTags list.
        T result = new T();
        // The type is set first because every Populate error message includes tag.TagType.
        this.PopulateTagType(result, tagColumns[0]);
        // With no filler, the tag carries only its type.
        populateTagFields?.Invoke(result);
        return result;
    }

    /// <summary>
    /// Code page tags keep column 1 as raw text in CodePage, without validation.
    /// </summary>
    private TemplateTag CreateCodePageTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => tag.CodePage = tagColumns[1]);
        });
    }

    /// <summary>
    /// Logo layout: start position, top margin, bottom margin.
    /// </summary>
    private LogoTemplateTag CreateLogoTagFrom(string[] tagColumns)
    {
        return CreateTagCore<LogoTemplateTag>(tagColumns, tag =>
        {
            // Column 1 is the start position; the Logo bytes themselves are not read from the
            // columns.
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateTopMargin(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => this.PopulateBottomMargin(tag, tagColumns[3]));
        });
    }

    /// <summary>
    /// Font layout: size in column 1 and the raw font code in column 2.
    /// </summary>
    private TemplateTag CreateFontTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateSize(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () =>tag.FontCode = tagColumns[2]);
        });
    }

    /// <summary>
    /// Same as a font tag, plus a printer language in column 3.
    /// </summary>
    private TemplateTag CreatePrinterFontTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateSize(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => tag.FontCode = tagColumns[2]);
            tagColumns.ExecuteIfElementExistsAt(3, () => tag.PrinterType = this.GetPrinterType(tagColumns[3]));
        });
    }

    private TemplateTag CreatePrinterLineHeightTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateSize(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => tag.PrinterType = this.GetPrinterType(tagColumns[2]));
        });
    }

    /// <summary>
    /// Case-insensitive lookup of a PrinterLanguage name; unrecognised text gives null rather than
    /// an error entry, so PrinterType stays unset.
    /// </summary>
    private PrinterLanguage? GetPrinterType(string columnValue)
    {
        if(Enum.TryParse<PrinterLanguage>(columnValue, ignoreCase: true, out var result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Signature layout: start, height, top margin, bottom margin; the height goes to the
    /// ImageTemplateTag property.
    /// </summary>
    private SignatureTemplateTag CreateSignatureTagFrom(string[] tagColumns)
    {
        return CreateTagCore<SignatureTemplateTag>(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateHeight(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => this.PopulateTopMargin(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => this.PopulateBottomMargin(tag, tagColumns[4]));
        });
    }
    
    /// <summary>
    /// Example: 'Cr|2' gives a Cr tag with Size 2, and 'Cr|x' gives Size 0 plus an error entry.
    /// </summary>
    private TemplateTag CreateSizeOnlyTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateSize(tag, tagColumns[1]));
        });
    }

    /// <summary>
    /// Column 4 text is stored as is, so literal text keeps its spacing.
    /// </summary>
    private TemplateTag CreateBasicTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateSize(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => this.PopulateAlignment(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => PopulateTextToPrint(tag, tagColumns[4]));
        });
    }
    /// <summary>
    /// Same columns as a basic tag, except that column 4 is parsed as an integer form field id
    /// instead of text.
    /// </summary>
    private DynamicFormFieldTemplateTag CreateDynamicFormTagFrom(string[] tagColumns)
    {
        return this.CreateTagCore<DynamicFormFieldTemplateTag>(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateSize(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => this.PopulateAlignment(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => this.PopulateFormFieldId(tag, tagColumns[4]));
        });
    }

    /// <summary>
    /// Signature layout with a form field id appended in column 5.
    /// </summary>
    private DynamicFormSignatureFieldTemplateTag CreateDynamicFormSignatureTagFrom(string[] tagColumns)
    {
        return this.CreateTagCore<DynamicFormSignatureFieldTemplateTag>(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateHeight(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => this.PopulateTopMargin(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => this.PopulateBottomMargin(tag, tagColumns[4]));
            tagColumns.ExecuteIfElementExistsAt(5, () => this.PopulateFormFieldId(tag, tagColumns[5]));
        });
    }

    /// <summary>
    /// Column 3 holds text and column 4 the Delimiter string, both copied without checks.
    /// </summary>
    private TemplateTagWithDelimiter CreateTagWithDelimiterFrom(string[] tagColumns)
    {
        return this.CreateTagCore<TemplateTagWithDelimiter>(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateSize(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => PopulateTextToPrint(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => tag.Delimiter = tagColumns[4]);
        });
    }

    /// <summary>
    /// Reads columns 0 to 3 directly, without guards; callers only reach it after a column count of
    /// 4 or 5 is confirmed.
    /// </summary>
    private TemplateTag CreateFieldTagFrom(string[] tagColumns)
    {
        var result = new TemplateTag();
        this.PopulateTagType(result, tagColumns[0]);
        this.PopulateStartPosition(result, tagColumns[1]);
        this.PopulateSize(result, tagColumns[2]);
        this.PopulateAlignment(result, tagColumns[3]);
        return result;
    }

    /// <summary>
    /// Example: '&lt;type&gt;|0|12|R|N2' gives start 0, size 12, right justification and
    /// FormatString 'N2'.
    /// </summary>
    private TemplateTag CreateFormattedTagFrom(string[] tagColumns)
    {   
        TemplateTag tag = this.CreateFieldTagFrom(tagColumns);
        tag.FormatString = tagColumns[4];
        return tag;
    }

    /// <summary>
    /// Template tags store a size from column 1 and put the column 2 text in TextToPrint.
    /// </summary>
    private TemplateTag CreateTemplateTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateSize(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => PopulateTextToPrint(tag, tagColumns[2]));
        });
    }
    
    /// <summary>
    /// Barcode layout: start, size, text, top margin, bottom margin.
    /// </summary>
    private TemplateTag CreateBarcodeTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateSize(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => PopulateTextToPrint(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => this.PopulateTopMargin(tag, tagColumns[4]));
            tagColumns.ExecuteIfElementExistsAt(5, () => this.PopulateBottomMargin(tag, tagColumns[5]));
        });
    }

    /// <summary>
    /// Same column layout as the barcode builder.
    /// </summary>
    private TemplateTag CreateQrCodeTagFrom(string[] tagColumns)
    {
        return CreateTagCore(tagColumns, tag =>
        {
            tagColumns.ExecuteIfElementExistsAt(1, () => this.PopulateStartPosition(tag, tagColumns[1]));
            tagColumns.ExecuteIfElementExistsAt(2, () => this.PopulateSize(tag, tagColumns[2]));
            tagColumns.ExecuteIfElementExistsAt(3, () => PopulateTextToPrint(tag, tagColumns[3]));
            tagColumns.ExecuteIfElementExistsAt(4, () => this.PopulateTopMargin(tag, tagColumns[4]));
            tagColumns.ExecuteIfElementExistsAt(5, () => this.PopulateBottomMargin(tag, tagColumns[5]));
        });
    }

    /// <summary>
    /// CreateOneTagFrom has already checked this text with Enum.TryParse using the same options, so
    /// on that path the catch does not fire.
    /// </summary>
    private void PopulateTagType(TemplateTag tag, string value)
    {
        try
        {
            tag.TagType = (TemplateTagTypes)Enum.Parse(typeof(TemplateTagTypes), value, ignoreCase: true);
        }
        catch (Exception)
        {
            this.Errors.Add($"Invalid Tag Type {value}");
        }
    }

    private void PopulateStartPosition(TemplateTag tag, string value)
    {
        if(!int.TryParse(value, out int intValue))
        {
            this.Errors.Add($"Invalid start position '{value}' for Tag '{tag.TagType.ToString()}'");
        }
        // TryParse leaves intValue at 0 on failure, so text such as 'abc' logs an error and sets
        // StartPosition to 0; the other integer Populate methods follow the same pattern.
        tag.StartPosition = intValue;
    }

    private void PopulateSize(TemplateTag tag, string value)
    {
        if (!int.TryParse(value, out int intValue))
        {
            this.Errors.Add($"Invalid size '{value}' for Tag '{tag.TagType.ToString()}'");
        }
        tag.Size = intValue;
    }

    /// <summary>
    /// Height lives on ImageTemplateTag, so only image-based tags such as signature tags can take
    /// it.
    /// </summary>
    private void PopulateHeight(ImageTemplateTag tag, string value)
    {
        if (!int.TryParse(value, out int intValue))
        {
            this.Errors.Add($"Invalid height value '{value}' for Tag '{tag.TagType.ToString()}'");
        }
        tag.Height = intValue;
    }

    private void PopulateBottomMargin(TemplateTag tag, string value)
    {
        if (!int.TryParse(value, out int intValue))
        {
            this.Errors.Add($"Invalid value '{value}' for the bottom margin on Tag '{tag.TagType.ToString()}'");
        }
        tag.BottomMargin = intValue;
    }

    private void PopulateTopMargin(TemplateTag tag, string value)
    {
        if (!int.TryParse(value, out int intValue))
        {
            this.Errors.Add($"Invalid value '{value}' for the top margin on Tag '{tag.TagType.ToString()}'");
        }
        tag.TopMargin = intValue;
    }

    /// <summary>
    /// Accepts L, R or C in either case; any other value logs an error and leaves Justify as it
    /// was.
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
            // An unknown alignment is reported but does not reject the tag.
            default:
                this.Errors.Add($"Invalid Alignment '{value}' for tag {tag.TagType}. The only values allowed are: L,R,C.");
                break;
        }
    }

    /// <summary>
    /// Static because it records no errors: text columns are always accepted.
    /// </summary>
    private static void PopulateTextToPrint(TemplateTag tag, string value)
    {
        tag.TextToPrint = value;
    }

    /// <summary>
    /// Takes the interface so that it serves both dynamic form tag kinds; a non-numeric id sets
    /// FormFieldId to 0 after logging an error.
    /// </summary>
    private void PopulateFormFieldId(IDynamicFormFieldTemplateTag tag, string value)
    {
        if (!int.TryParse(value, out int intValue))
        {
            this.Errors.Add("Cannot create DynamicFormFieldTemplateTag: unable to parse the second value into a integer to use as the form field id.");
        }
        tag.FormFieldId = intValue;
    }
}
