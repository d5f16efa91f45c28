/*
 * Turns truck actions into API requests and reads truck trip and inventory data back. The load,
 * amend and print-manifest methods take location or truck ids from the action's data, map the
 * collected items into request objects, and send them through PostAndThrowIfError, so a failed
 * post reaches the caller as an exception. The read methods run inside ExecuteApiAndWrapErrors, so
 * their errors come back inside the ApiResponse instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sentry;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using ContainerEntry = TelviNix.Mobile.Models.ContainerEntry;

namespace TelviNix.Mobile.Core.Services;

public class TrucksService : BaseService
{
    /// <summary>
    /// Not-scanned assets and hard goods go through the consolidate helpers together with the
    /// per-lot quantities before mapping. The request carries the helpers' output, not the action's
    /// raw lists.
    /// </summary>
    public async Task LoadTruck(LoadTruckAction action)
    {
        var location = action.GetActionData<Location>(ActionDataType.Location);
        var lotQtys = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities);
        var consolidatedNotScanneds = ConsolidateNotScanneds(lotQtys, action.NotScannedAssets);
        var consolidatedHardGoods = ConsolidateHardGoods(lotQtys, action.HardGoods);

        var request = new TruckLoad()
        {
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective,
            LocationTId = location.TId,
            TruckTId = action.Truck.TId,
            Assets = new TruckEnteredAssetCollection()
            {
                Tagged = action.Assets.Select(ae => new TruckEnteredAsset()
                {
                    Tag = ConvertToTag(ae.Tag),
                    TId = ae.AssetId > 0 ? ae.AssetId : null,
                    SerialNumber = ae.SerialNumber,
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi(),
                    PickedAsEmpty = ae.PickedAsEmpty
                }).ToList(),
                NotScanned = consolidatedNotScanneds
                    .Select(ns => new TruckEnteredNotScannedAsset()
                    {
                        Quantity = ns.Quantity,
                        ProductCodeTId = ns.ProductCode.Id,
                        Geolocation = ns.Geolocation.ConvertForApi(),
                        LotNumber = ns.LotNumber
                    })
                    .ToList(),
            },
            HardGoods = consolidatedHardGoods
                .Select(hg => new TruckHardGood()
                {
                    Quantity = hg.Quantity,
                    ProductCodeTId = hg.HardGoodProductCodeId,
                    Geolocation = hg.Geolocation.ConvertForApi(),
                    LotNumber = hg.LotNumber
                })
                .ToList(),
            Containers = action.Containers.Select(MapContainer).ToList(),
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi()
        };

        // Nothing is returned on success; an error response surfaces as an exception from the post
        // helper.
        await PostAndThrowIfError(request);
    }

    /// <summary>
    /// The date check runs before the truck id check. An action with unset dates throws even when
    /// it has no truck id.
    /// </summary>
    public async Task SaveAmendTruckInventoryActionAsync(AmendTruckLoadInventoryAction action)
    {
        // The truck id is read from the OriginLocationId action data. When it is null, the method
        // returns without posting anything.
        var truckTid = action.GetActionData<int?>(ActionDataType.OriginLocationId);

        if (action.AmendEndDate == DateTime.MinValue || action.AmendStartDate == DateTime.MinValue)
        {
            throw new InvalidOperationException("Amend start and end dates must be set.");
        }

        if (truckTid != null)
        {
            // Only unsaved amend items are sent, split by the IsNotScanned and IsHardGood flags.
            // Not-scanned quantities go through Convert.ToInt32. If QuantityOnTruck is fractional,
            // that call rounds to the nearest integer with halves to even, so 2.5 becomes 2 and
            // 3.5 becomes 4. Hard-good quantities are assigned as they are.
            var request = new AmendTruckLoad()
            {
                UserEntryStartDate = action.AmendStartDate,
                UserEntryEndDate = action.AmendEndDate,
                TruckTId = truckTid.Value,
                NotScannedAssets = action.UnsavedAmendItems.Where(li => li.IsNotScanned)
                    ?.Select(ns => new AmendTruckEnteredNotScannedAsset()
                    {
                        Quantity = Convert.ToInt32(ns.QuantityOnTruck),
                        ProductCodeTId = ns.ProductCodeId,
                        LotNumber = ns.LotNumber,
                    })
                    .ToList(),
                HardGoods = action.UnsavedAmendItems.Where(li => li.IsHardGood)
                    ?.Select(hg => new AmendTruckHardGood()
                    {
                        Quantity = hg.QuantityOnTruck,
                        ProductCodeTId = hg.ProductCodeId,
                        LotNumber = hg.LotNumber
                    }).ToList(),
                DynamicFormEntries = GetDynamicFormEntries(action),
                RecordNote = action.AmendReason
            };

            await PostAndThrowIfError(request);
        }
    }

    public async Task CreatePrintTruckManifestRecord(PrintTruckLoadManifestAction action)
    {
        // The same UTC instant is used as both the start and the end date, so the manifest record
        // spans no time.
        var now = DateTime.UtcNow;
        var truckTid = action.GetActionData<int?>(ActionDataType.OriginLocationId);
        if (truckTid != null)
        {
            var truckInventory = action.PrintItems;

            // Tagged items send CrossRef as the serial number and TrackNum as a tag value whose
            // entry method is Unknown. A signature block is attached only when Signature is
            // non-null and HasContent is true. Its bytes are Base64-encoded; otherwise Signature
            // is null.
            var request = new PrintTruckLoadManifest()
            {
                UserEntryStartDate = now,
                UserEntryEndDate = now,
                TruckTId = truckTid.Value,
                NotScannedAssets = truckInventory
                    .Where(li => li.IsNotScanned)
                    .Select(ns => new PrintTruckLoadManifestNotScannedAsset()
                    {
                        Quantity = Convert.ToInt32(ns.QuantityOnTruck),
                        ProductCodeTId = ns.ProductCodeId,
                        LotNumber = ns.LotNumber
                    })
                    .ToList(),
                TaggedAssets = truckInventory
                    .Where(li => li.IsTagged)
                    .Select(hg => new PrintTruckLoadManifestTaggedAsset()
                    {
                        SerialNumber =  hg.CrossRef, 
                        Tag = new ScannableValue()
                        {
                            EntryMethod = ValueEntryMethod.Unknown,
                            Value = hg.TrackNum
                        },
                    }).ToList(),
                DynamicFormEntries = GetDynamicFormEntries(action),
                FormattedPrintContent = action.FormattedPrintContent,
                OriginLocationId = action.UserLocationId,
                Signature = action.Signature?.HasContent == true ? new SignatureInformation()
                {
                    Image = Convert.ToBase64String(action.Signature?.Bytes),
                    SignersName = action.SignerName
                } : null, 

            };

            // As with the load, a failed post throws; when the truck id is null, no request is
            // made at all.
            await PostAndThrowIfError(request);
        }
    }

    /// <summary>
    /// Errors are wrapped into the ApiResponse instead of thrown.
    /// </summary>
    public async Task<ApiResponse<IEnumerable<TripForUnloadTruck>>> GetTripsForTruck(int truckLocationId) 
    {
        // Exceptions thrown by GetAndThrowIfError inside the lambda are turned into the returned
        // ApiResponse by the wrapper.
        return await ExecuteApiAndWrapErrors(async () =>
        {
            var request = new TruckTripsRequest()
            {
                TruckTId = truckLocationId
            };

            var response = await GetAndThrowIfError(request);
            // Data is a deferred Select. MapTrip runs only when the caller enumerates it, after
            // the wrapper has already returned.
            return new ApiResponse<IEnumerable<TripForUnloadTruck>>()
            {
                Data = response.Rows.Select(t => MapTrip(t, response.LastTripNumberUsed))
            };
        });
        
    }

    /// <summary>
    /// Only the last-used number is trimmed, and the comparison ignores case under the current
    /// culture. "t-12" matches a last-used " T-12 ". A trip number "T-12 " with a trailing space
    /// does not match "T-12".
    /// </summary>
    TripForUnloadTruck MapTrip(TruckTrip trip, string lastTripNumberUsed) => new TripForUnloadTruck()
    {
        Id = trip.TId,
        TripNumber = trip.TripNumber,
        IsLastTripNumberUsed = trip.TripNumber.Equals(lastTripNumberUsed.Trim(), comparisonType: StringComparison.CurrentCultureIgnoreCase)
    };

    /// <summary>
    /// Missing asset ids become 0 through GetValueOrDefault, for both the container itself and its
    /// assets. This differs from the tagged assets in LoadTruck, where non-positive ids are sent as
    /// null.
    /// </summary>
    TruckContainer MapContainer(ContainerEntry containerEntry) => new TruckContainer()
    {
        TId = containerEntry.Container.Id,
        AssetId = containerEntry.AssetId.GetValueOrDefault(),
        ContainerAssets = containerEntry.AssetsInContainer.Select(ast => new TruckContainerAsset()
        {
            TId = ast.AssetId.GetValueOrDefault(),
        }).ToList(),
        ContainerNotScannedAssets = containerEntry.NotScannedAssetsInContainer.Select(ns => new TruckContainerNotScannedAsset()
        {
            ProductCodeTId = ns.ProductCode.Id,
            Quantity = ns.Quantity,
        }).ToList(),
        ContainerHardGoods = containerEntry.HardGoodsInContainer.Select(hg => new TruckContainerHardGood()
        {
            ProductCodeTId = hg.HardGoodProductCodeId,
            Quantity = hg.Quantity
        }).ToList()

    };

    /// <summary>
    /// The server result is passed through unchanged as Data; only errors are reshaped by the
    /// wrapper.
    /// </summary>
    public async Task<ApiResponse<TruckExpectedUnloadInventoryResult>> GetExpectedInventoryForUnload(
        string tripNumber, int truckLocationId)
    {
        return await ExecuteApiAndWrapErrors(async () =>
        {
            var request = new TruckExpectedUnloadInventory()
            {
                TripNumber = tripNumber,
                TruckTId = truckLocationId,
            };
            var response = await GetAndThrowIfError(request);

            return new ApiResponse<TruckExpectedUnloadInventoryResult>()
            {
                Data = response
            };
        });
    }

    public async Task<ApiResponse<List<LatestTruckLoadRecordResult>>> GetLatestTruckLoadsSinceUnload(int truckId)
    {
        // The result type is given explicitly to ExecuteApiAndWrapErrors. Data is the Rows list
        // from the response, handed over without copying or filtering.
        return await ExecuteApiAndWrapErrors<List<LatestTruckLoadRecordResult>>(async () =>
        {
            var request = new LatestTruckLoads()
            {
                TruckId = truckId,
            };

            var response = await GetAndThrowIfError(request);
            return new ApiResponse<List<LatestTruckLoadRecordResult>>()
            {
                Data = response.Rows
            };
        });
    }
}
