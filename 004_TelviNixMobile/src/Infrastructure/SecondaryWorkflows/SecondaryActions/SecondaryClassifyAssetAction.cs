/*
 * Shows the same-as-last-asset view only when the workflow options hold a last asset that has a
 * product code. A missing link anywhere in that chain hides the view, and all other views are
 * always shown.
 */
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryClassifyAssetAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.SameAsLastAsset)
        {
            return workflow.GetData<AssetClassificationOptions>(workflow.WorkflowOptionsKey)?.LastAsset?.ProductCode != null;
        }

        return true;
    }
}
