/*
 * Secondary workflow step that shows the previous asset's details as strings and asks whether the
 * current asset matches them; YesClicked is synchronous, while NoClicked returns a Task.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISameAsLastAssetAdapter : ISecondaryWorkflowAdapter
{
    string Direction { set; }
    string ProductCodeName { set; }
    string ProductCodeDescription { set; }
    string BillingCode { set; }
    string UnitPrice { set; }
    string Comments { set; }
    string CurrentAssetDisplayName { set; }
    Action YesClicked { set; }
    Func<Task> NoClicked { set; }
    DirectionColor LastAssetColor { set; }
}
