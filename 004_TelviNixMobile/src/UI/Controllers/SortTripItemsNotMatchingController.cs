/*
 * Supplies the sort-trip version of the items-not-matching screen. It fetches mismatched load
 * lines grouped by product code with hard goods combined, and tags differences with the sort-trip
 * reason code. When the device config asks for it, it queues a load-truck transfer before moving
 * on.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SortTripItemsNotMatchingController : BaseItemsNotMatchingController<SortTripAction, SortTripItemsNotMatchingController>
    {
        private readonly AppData appData;
        private readonly DeviceConfig deviceConfig;
        private readonly IEventTracker eventTracker;
        private readonly SortTripAction action;

        public SortTripItemsNotMatchingController(IBaseItemsNotMatchingAdapter adapter) : base(adapter)
        {
            // Services are resolved from the IoC container here, so they must be registered before
            // this controller is built.
            appData = IoC.Resolve<AppData>();
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            eventTracker = IoC.Resolve<IEventTracker>();
            // Keeps a typed reference to the base class's Action for line lookups and the sync
            // flag.
            action = Action.CastAs<SortTripAction>();
        }

        protected override async Task<IEnumerable<LoadLineItem>> GetNonMatchingLines()
        {
            return await action.GetNonMatchingLines(Adapter, SortTripGroupingMode.ByProductCode, 
                SortTripSplitHardGoodsMode.HardGoodsCombined);
        }

        protected override DifferenceReasonCodeType ReasonCodeType => DifferenceReasonCodeType.SortTrip;
        
        protected override async Task BeforeNextAsync()
        {
            // Base work finishes first, and only then is the transfer request added.
            await base.BeforeNextAsync();

            if (deviceConfig.ForceLoadTruckAfterSortTripLoad)
            {
                // This is how we tell Line Items Scanned Controller to save and proceed to new transfer
                action.PreferImmediateSync = true;
                
                SetDataForActionTransfer();
            }
        }

        private void SetDataForActionTransfer()
        {
            eventTracker.TrackEvent("Save and Open Load Truck");
            // Stores a Load Truck request for the same trip under this string key in the shared
            // app data.
            appData.Set("transferActionRequest", new TransferActionRequest
                {ActionId = (int)ActionType.LoadTruck, Trip = Action.Trip});
        }
    }
}
