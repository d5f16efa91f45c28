/*
 * Adapter contract for reviewing one line item's audit assets. Callers push display values in
 * through write-only properties, such as quantities and notes as strings and the list of assets to
 * show. They also supply callbacks for row clicks, delete, cancel and the found or missing
 * selections. DeselectAllAssets is the only method a caller invokes on it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IReviewCustomerAuditLineItemAssetsAdapter : IModalAdapter, IFragmentAdapter, IAdapter
    {
        string ItemName { set; }
        string ExpectedQuantity { set; }
        string FoundAssetsQuantity { set; }
        string FoundAssetsNote { set; }
        string MissingAssetsQuantity { set; }
        Action<ICustomerAuditLineItemAsset, ISelectable> OnRowClick { set; }
        Func<Task> DeleteClicked { set; }
        Action CancelClicked { set; }
        List<ICustomerAuditLineItemAsset> LineItemAssetsToDisplay { set; }
        Action FoundAssetsSelected { set; }
        Action MissingAssetsSelected { set; }
        void DeselectAllAssets();

        bool ShowContextMenu { set; }
        bool ShowSurpriseFindNote { set; }
    }
}
