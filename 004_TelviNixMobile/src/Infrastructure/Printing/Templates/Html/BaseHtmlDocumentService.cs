/*
 * Base for services that turn an action into two HTML documents, one for on-screen display and one
 * for sync.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public abstract class BaseHtmlDocumentService<TAction> where TAction : class, IActionSupportsThermalPrinting
{
    #region Methods

    public abstract string CreateHtmlDocumentForDisplay(TAction action);

    public abstract string CreateHtmlDocumentForSync(TAction action);

    #endregion Methods
}
