/*
 * Declares two ways to judge a delivery's direction: asynchronously for a bulk-tank product
 * through an adapter, and synchronously for a standard asset and its action.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public interface IAssetDirectionEvaluator
    {
        Task<bool> IsShipForBulkTank(BaseDeliveryAction action, ProductCode productCode, IAdapter adapter);
        bool IsShipForStandardAsset(Asset asset, IAction action);
    }
}
