/*
 * Adapts the shared not-matching-items screen to branch transfers: difference reasons use the
 * branch-transfer code type, and the current action supplies the non-matching lines from the
 * adapter. When receiving, the ordered column is relabelled as sent.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public class BranchTransferItemsNotMatchingController(IBaseItemsNotMatchingAdapter adapter) :
    BaseItemsNotMatchingController<BaseBranchTransferAction, BranchTransferItemsNotMatchingController>(adapter)
{
    protected override TelviNix.Mobile.Models.DifferenceReasonCodeType ReasonCodeType =>
        TelviNix.Mobile.Models.DifferenceReasonCodeType.BranchTransfer;

    protected override async Task<IEnumerable<LoadLineItem>> GetNonMatchingLines() =>
        await Action.CastAs<BaseBranchTransferAction>().GetNonMatchingLines(Adapter);
	
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        
        // Only receive actions change this label; other branch transfer actions keep whatever
        // label base initialization set.
        if (Action is BranchTransferReceiveAction)
            Adapter.LoadItemsGridComponent.OrderedLabel = LocalizableStrings.LabelSent;
    }
}
