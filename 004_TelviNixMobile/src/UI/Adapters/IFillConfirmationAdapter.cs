/*
 * A fill confirmation screen that receives a list of action summary items.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IFillConfirmationAdapter : IActionAdapter
    {
        List<ActionSummaryItem> SummaryData { set; }
    }
}
