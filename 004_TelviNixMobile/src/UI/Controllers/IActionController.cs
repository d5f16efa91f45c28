/*
 * Lets an action start a child action on given assets, optionally adjusting its transfer request
 * by callback, and select one asset from an eligible set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IActionController
    {
        void StartChildAction(int actionId, List<AssetEntry> assets, bool syncImmediately,
            System.Action<TransferActionRequest> configureTransferRequest = null);


        Task<Selection<AssetEntry>> SelectAsset(
            IEnumerable<AssetEntry> eligibleAssets, string noItemSecondaryText);
    }
}
