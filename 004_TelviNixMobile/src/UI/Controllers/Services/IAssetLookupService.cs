/*
 * Looks up an asset from an optional id, a tag and a serial for an action, giving an item entry
 * result; optional flags cover returns, a scanner, container children, shipping and notification.
 * Also reports whether online lookup is disabled.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public interface IAssetLookupService
    {
        Task<ItemEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset,
            bool returnsOnly = false, IBarcodeScanner barcodeScanner = null, bool includeContainerChildren = false, bool isShip = false, bool notifyUser = true);

        bool IsOnlineLookupDisabled { get; }
    }
}
