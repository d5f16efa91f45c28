/*
 * Builds receipts for actions that carry one. A template from the factory is filled with the
 * action's tag values by the populator, then laid out either into printer jobs for a given printer
 * language or into a single plain-text string. TemplateDetails works out the longest barcode and
 * serial number among the action's assets and passes those widths to the asset formatter.
 * TemplateTagBase holds the shared state of template tags.
 */
using Microsoft.Maui.Storage;
using System;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public class ReceiptService<T> where T : class, IActionWithReceipt
{
    private readonly IReceiptTemplateFactory<T> _templateFactory;
    private readonly IReceiptTemplatePopulator<T> _templatePopulator;

    public ReceiptService(IReceiptTemplateFactory<T> templateFactory, IReceiptTemplatePopulator<T> templatePopulator)
    {
        _templateFactory = templateFactory;
        _templatePopulator = templatePopulator;
    }

    /// <summary>
    /// The template is built, format metrics are derived from it and the language, the layout
    /// engine produces lines, and PrintDocument turns those lines into jobs.
    /// </summary>
    public PrintJob[] CreatePrintJobsFor(T action, PrinterLanguage language)
    {
        //create the base template document
        var templateDocument = CreateAndPopulateTemplate(action);
        // When the template cannot be created, callers get an empty array rather than null, so the
        // result can be iterated without a check.
        if (templateDocument == null)
        {
            return Array.Empty<PrintJob>();
        }

        //create print document format which has specific info about which language to print on and the page metrics
        var documentFormat = PrintDocumentFormat.CreateFrom(templateDocument, language);
        //create the print layout engine, which will layout all the elements on the page and create a series of lines to print
        var layoutEngine = new PrintLayoutEngine(templateDocument, documentFormat);

        var printableLines = layoutEngine.GetPrintableLines();

        //apply printing instructions and overflow page instructions based on the levels
        var printDocument = PrintDocument.CreateFor(documentFormat, printableLines);

        return printDocument.ToPrintJobs();
    }

    public string? CreateTextOnlyReceipt(T action)
    {
        //create the base template document
        var templateDocument = CreateAndPopulateTemplate(action);
        if (templateDocument == null)
        {
            return null;
        }

        // The text path builds no PrintDocumentFormat; it gives the layout engine 1 and flattens
        // the resulting lines into one string, returning null when the template fails.
        var layoutEngine = new PrintLayoutEngine(templateDocument, 1);
        return layoutEngine.GetPrintableLines().ToTextOnlyReceipt();
    }

    /// <summary>
    /// Both public methods share this step. Tag values are filled into the same document the
    /// factory returned, so population only runs after creation has succeeded.
    /// </summary>
    private TemplateDocument? CreateAndPopulateTemplate(T action)
    {
        var templateDocument = _templateFactory.CreateTemplate(action);
        if (templateDocument == null)
        {
            // A failure is only recorded as an event; the caller decides how to react to the null.
            IoC.Resolve<IEventTracker>().TrackEvent("Could not create receipt template", null, null);
            return null;
        }

        _templatePopulator.PopulateTagValues(templateDocument, action);
        return templateDocument;
    }
}

public class TemplateDetails
{
    private readonly IActionWithReceipt action;
    private readonly IAssetFormatter formatter;
    private readonly int maxBarcodeLength;
    private readonly int maxSerialNumberLength;
    private readonly bool hasBulkDeliveryTag;

    private TemplateDetails(IActionWithReceipt action, IAssetFormatter formatter, int maxBarcodeLength, int maxSerialNumberLength, bool hasBulkDeliveryTag)
    {
        this.action = action;
        this.formatter = formatter;
        this.maxBarcodeLength = maxBarcodeLength;
        this.maxSerialNumberLength = maxSerialNumberLength;
        this.hasBulkDeliveryTag = hasBulkDeliveryTag;
    }

    public bool HasBulkDeliveriesTag { get; set; }

    public string FormatIdentifiers(Models.AssetEntryBase[] assets,
                    int maxIdentifierLength, ITemplateTag templateTag,
                    AssetIdentifierType assetIdentifierType = AssetIdentifierType.Barcode)
    {
        // With no formatter this returns an empty string instead of null.
        return formatter?.FormatIdentifiers(assets, maxIdentifierLength, templateTag, assetIdentifierType) ?? string.Empty;
    }

    public string FormatBarcodes(ITemplateTag tag, Models.AssetEntryBase[] assets)
    {
        return formatter?.FormatIdentifiers(assets, maxBarcodeLength, tag, AssetIdentifierType.Barcode);
    }

    public string FormatSerialNumbers(ITemplateTag tag, Models.AssetEntryBase[] assets)
    {
        // Width comes from serial number lengths, while identifiers may fall back to barcodes.
        return formatter?.FormatIdentifiers(assets, maxSerialNumberLength, tag, AssetIdentifierType.SerialNumberFallbackToBarcode);
    }

    public static TemplateDetails For(IActionWithReceipt action, IAssetFormatter formatter, bool hasBulkDeliveryTag)
    {
        var uidMax = action.Assets.ToList();
        // The empty check comes first because Max throws on an empty sequence. For example, tag
        // values "A12", "B1234" and null give 3, 5 and 0, so the width is 5.
        var maxBarcodeLength = uidMax.None() ? 0 :
                                uidMax.Max(u => u.TagValueOrDefault()?.Length ?? 0);
        var maxSerialNumberLength = uidMax.None() ? 0 :
                                uidMax.Max(u => u.SerialNumber?.Length ?? 0);

        return new TemplateDetails(action, formatter,
                                maxBarcodeLength, maxSerialNumberLength, hasBulkDeliveryTag);
    }
}

public abstract class TemplateTagBase : ITemplateTag
{
    public TemplateTagTypes TagType { get; set; }

    public virtual string TextToPrint { get; set; }

    public string FormatString { get; set; }

    protected TemplateTagBase() { }
}
