/*
 * One way of classifying an entered asset from its tag, serial, action and the last asset entered,
 * giving an item entry result asynchronously; optional flags cover returns only, a scanner and
 * user notification.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.AssetClassificationStrategies
{
    public interface IAssetClassificationStrategy
    {
        Task<ItemEntryResult> ClassifyAsset(AssetEntry assetEntry, Tag tag, string serialNumber, IAction action,
            AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool notifyUser = true);
    }
}
