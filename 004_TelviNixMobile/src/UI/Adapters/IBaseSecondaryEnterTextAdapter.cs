/*
 * Base secondary-workflow view that shows a labelled text input.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseSecondaryEnterTextAdapter : ISecondaryWorkflowAdapter
{
    string TextLabel { set; }
    Input<string> TextInput { set; }
}
