/*
 * Handles the reserve flow's asset entry step and records what was entered in shared app data.
 * Before moving on, it builds a snapshot of the action's assets for the current order and stores
 * it in the list under "ModifiedTripOrders". An existing entry with the same order number is
 * updated rather than added again. Save-and-next first stores a transfer request built from the
 * action, then continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
  public class ReserveEnterAssetsController : BaseEnterAssetsController<IReserveEnterAssetsAdapter, ReserveAssetsAction, ReserveEnterAssetsController>
  {
    public ReserveEnterAssetsController(IReserveEnterAssetsAdapter adapter) : base(adapter) 
    {
      appData = IoC.Resolve<AppData>();
    }

    protected override async Task InitializeAsync()
    {
      await base.InitializeAsync();
      Adapter.SaveAndNext = SaveAndNext;
    }

    private async Task SaveAndNext()
    {
      // The transfer request, with action id, location and trip, is put into app data before Next
      // runs.
      SetDataForActionTransfer();
      await Next();
    }

    protected override Task BeforeNextAsync() 
    {
      var sResevedAssets = GetReservedAssets();
      // A missing list starts empty; the matching entry is updated in place, otherwise the
      // snapshot is appended, and the list is always written back.
      var listOfOrders = appData.Get<List<ModifiedTripOrder>>("ModifiedTripOrders") ?? new List<ModifiedTripOrder>();
      var order = listOfOrders.FirstOrDefault(a => a.OrderNumber == sResevedAssets.OrderNumber);

      if (order != null)
      {
        order.ReservedAssets = sResevedAssets.ReservedAssets;
        order.TimeStamp = sResevedAssets.TimeStamp;
      }
      else
      {
        listOfOrders.Add(sResevedAssets);
      }

      appData.Set("ModifiedTripOrders", listOfOrders);
      return base.BeforeNextAsync(); 
    }

    private void SetDataForActionTransfer()
    {
      var transferActionRequest = new TransferActionRequest
      {
        ActionId = Action.ActionId,
        ReserveLocation = Action.SelectedLocation,
        Trip = new Trip { TripNumber = Action.TripNumber }
      };
      appData.Set("transferActionRequest", transferActionRequest);
    }
       
    private ModifiedTripOrder GetReservedAssets()
    {
      var reservedAssets = new List<ReservedAssetResult>();

      Action.Assets.ToList().ForEach(a => {
        // Assets without an AssetId are left out of the snapshot.
        if (a.AssetId.HasValue)
        {
          reservedAssets.Add(new ReservedAssetResult
          {
            AssetId = a.AssetId.Value,
            ProductCodeId = a.ProductCode.Id,
            TrackNum = a.TagForDisplay,
            CrossRef = a.SerialNumber,
            ProductCodeDescription = a.ProductCode.Description,
            ProductCodeName = a.ProductCode.Name
          });
        }
      });

      return new ModifiedTripOrder
      {
        OrderNumber = Action.OrderNumber,
        ReservedAssets = reservedAssets,
        TimeStamp = DateTimeOffset.Now
      };
    }

    private readonly AppData appData;
  }
}
