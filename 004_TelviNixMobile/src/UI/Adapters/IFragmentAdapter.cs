/*
 * Base for adapters that close their view, either with a result value or by cancelling.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IFragmentAdapter : IAdapter
{
    void SuccessAndDismiss(object? returnValue);
    void CancelAndDismiss();
}
