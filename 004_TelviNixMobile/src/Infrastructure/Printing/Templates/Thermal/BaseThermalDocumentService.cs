using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

/// <summary>
/// Turns an action into thermal print jobs or a plain-text receipt through the same template and
/// population step.
/// </summary>
public abstract class BaseThermalDocumentService<TAction> where TAction : class, IActionSupportsThermalPrinting
{
    private readonly BaseTemplateDocumentPopulator<TAction> templatePopulator;
    
    protected BaseThermalDocumentService(BaseTemplateDocumentPopulator<TAction> templatePopulator)
    {
        this.templatePopulator = templatePopulator;
    }

    /// <summary>
    /// Subclasses should override this method and provide an instance of <see cref="TemplateDocument"/>.
    /// </summary>
    /// <returns>A document that contains template tags that need to be populated.</returns>
    protected abstract TemplateDocument CreateTemplateDocument(TAction action);
    
    /// <summary>
    /// Creates print jobs for the specified action.
    /// </summary>
    /// <param name="action">The action to print.</param>
    /// <param name="language">The language your printer supports.</param>
    /// <returns>One or more print jobs.</returns>
    public PrintJob[] CreatePrintJobsFor(TAction action, PrinterLanguage language)
    {
        // A subclass may return null when the action has nothing to print.
        var document = CreateTemplateDocument(action);

        // With no document, no jobs are produced rather than an empty printout.
        if (document is null)
            return Array.Empty<PrintJob>();
        
        // Population must happen before layout, because the layout engine reads the populated tag
        // text.
        templatePopulator.Populate(document, action);

        var format = PrintDocumentFormat.CreateFrom(document, language);
        var layoutEngine = new PrintLayoutEngine(document, format);
        var lines = layoutEngine.GetPrintableLines();
        
        var printDocument = PrintDocument.CreateFor(format, lines);
        return printDocument.ToPrintJobs();
    }
    
    /// <summary>
    /// Same pipeline as the print jobs but laid out as TextOnly, so images and codes become
    /// placeholders. Returns null when there is no document.
    /// </summary>
    public string? CreateTextOnlyDocumentFor(TAction action)
    {
        var document = CreateTemplateDocument(action);

        if (document is null)
            return default;

        templatePopulator.Populate(document, action);
        
        // Text-only output has no printer language, so the engine gets a line height of 1.
        var layoutEngine = new PrintLayoutEngine(document, 1);
        var lines = layoutEngine.GetPrintableLines();
        return lines.ToTextOnlyReceipt();
    }
}
