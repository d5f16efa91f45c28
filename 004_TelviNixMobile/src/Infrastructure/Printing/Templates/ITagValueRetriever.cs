/*
 * Resolves a template tag's value from a thermal-printing action; the generic overload also passes
 * a caller-supplied context.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public interface ITagValueRetriever<TAction> where TAction : IActionSupportsThermalPrinting
    {
        string GetTagValue(ITemplateTag templateTag, TAction action);
        string GetTagValue<T>(ITemplateTag templateTag, TAction action, T context);
    }
}
