/*
 * Declares the screen for entering assets on a delivery complaint. The controller supplies the
 * candidate items and the scan, key-in and add handlers, and can force an entry to be selected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryComplaintEnterAssetsAdapter: ISecondaryWorkflowAdapter
    {
        Func<Task> Scan { set; }

        Func<Task> AddNsAssets { set; }

        Func<Task> KeyIn { set; }

        List<IEnteredItem> AvailableAssets { set; }

        Action<IEnteredItem> ItemSelected { set; }

        void SelectAssetEntry(IEnteredItem assetEntry);
    }
}
