/*
 * Modal for editing the DataWedge intent name, category and data key inputs.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IDataWedgeSettingsAdapter : IModalAdapter
{

    Input<string> IntentNameInput { set; }
    Input<string> IntentCategoryInput { set; }
    Input<string> IntentDataKeyInput { set; }
}
