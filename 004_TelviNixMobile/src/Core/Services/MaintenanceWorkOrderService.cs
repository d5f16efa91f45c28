/*
 * Builds maintenance work order requests for the REST API and reconciles the server's order status
 * with local line items. For status, GetMaintenanceOrderStatus fetches an order's status with
 * fulfilled quantities, MapMaintenanceOrderStatusResultToOrderLineItems turns its service and
 * hard-good items into OrderLineItems using local product code repositories, and
 * MergeMaintenanceLineItems copies the server's fulfilled quantities onto matching local items.
 * For creation, a MaintenanceWorkOrderAction is split into one CreateMaintenanceRecord per group
 * of service items that share an asset set, and the records are posted one after another. Only the
 * first record carries the hard goods. A completed work order is sent as a single
 * CreateCompleteMaintenanceRecord.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.Mobile.Core.Services;

public class MaintenanceWorkOrderService : BaseService
{
    private readonly IPreferencesManager preferencesManager;
    private readonly UnitOfMeasureRepository unitOfMeasureRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly ServiceProductCodeRepository serviceProductCodeRepository;
    
    /// <summary>
    /// Dependencies are resolved from the IoC container when the service is constructed, so their
    /// registrations must already exist by then.
    /// </summary>
    public MaintenanceWorkOrderService()
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
        hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
        serviceProductCodeRepository = IoC.Resolve<ServiceProductCodeRepository>();
    }

    /// <summary>
    /// IncludeFulfilledQuantities is set to true because the mapping below reads FulfilledQuantity
    /// from each item. Any error raised by GetAndThrowIfError inside the lambda is handed to
    /// ExecuteApiAndWrapErrors rather than escaping directly.
    /// </summary>
    public async Task<ApiResponse<MaintenanceOrderStatusResult>> GetMaintenanceOrderStatus(MaintenanceOrder o)
    {
        return await ExecuteApiAndWrapErrors(async () =>
        {
            MaintenanceOrderStatusResult statusResponse = await GetAndThrowIfError(
                new MaintenanceOrderStatusRequest { OrderNumber = o.OrderNumber, IncludeFulfilledQuantities = true }
            );

            return new ApiResponse<MaintenanceOrderStatusResult>
            {
                Data = statusResponse
            };
        });
    }

    /// <summary>
    /// Returns an empty list for a null result. Otherwise service items come first, followed by
    /// hard goods, each kept in the server's order.
    /// </summary>
    public List<OrderLineItem> MapMaintenanceOrderStatusResultToOrderLineItems(MaintenanceOrderStatusResult? maintenanceWorkOrderStatus)
    {
        if (maintenanceWorkOrderStatus == null)
        {
            return new List<OrderLineItem>();
        }
        
        List<OrderLineItem> results = new List<OrderLineItem>();
        if (maintenanceWorkOrderStatus.ServiceItems != null)
        {
            // Only distinct TIds are collected, so each product code is loaded once in a single
            // batch call.
            int[] pcTids = maintenanceWorkOrderStatus.ServiceItems.Where(si => si.ProductCode?.TId != null).Select(si => si.ProductCode!.TId).Distinct().ToArray()
                           ?? Array.Empty<int>();

            // The repository is skipped when there are no TIds. ToDictionary throws if the
            // repository returns two codes with the same Id.
            Dictionary<int, ServiceProductCode> serviceProductCodes = pcTids.Length > 0
                ? serviceProductCodeRepository.GetMany(pcTids).ToDictionary(pc => pc.Id, pc => pc)
                : new Dictionary<int, ServiceProductCode>();
            
            // Map the service items in the maintenance work order status result to OrderLineItems
            foreach (MaintenanceOrderStatusServiceItem serviceItem in maintenanceWorkOrderStatus.ServiceItems)
            {
                // Get the ServiceProductCode for this service item
                int productCodeTId = serviceItem.ProductCode?.TId ?? -1;
                // A TId missing from the local repository, or -1 when the item has no product
                // code, finds nothing here. In that case a placeholder is built instead: for TId
                // 42 with no local code, the line gets a ServiceProductCode with Id 42 and Name
                // set to the item's MId.
                ServiceProductCode? serviceProductCode = serviceProductCodes.GetValueOrDefault(productCodeTId);
                
                // A null line number becomes 0. The server's fulfilled quantity is stored as the
                // additional service quantity, which is the field MergeMaintenanceLineItems
                // copies.
                OrderLineItem li = new OrderLineItem
                {
                    LineNumber = serviceItem.LineNumber.GetValueOrDefault(),
                    ServiceProductCode = serviceProductCode ?? new ServiceProductCode { Id = productCodeTId, Name = serviceItem.ProductCode?.MId },
                    AdditionalServiceItemQuantity = serviceItem.FulfilledQuantity
                    // OrderItemOwnerFlag? -It appears this is not actually used for service item line items
                };
                
                results.Add(li);
            }
        }

        if (maintenanceWorkOrderStatus.HardGoodItems != null)
        {
            int[] hgPcTids = maintenanceWorkOrderStatus.HardGoodItems.Where(hg => hg.ProductCode?.TId != null).Select(hg => hg.ProductCode!.TId).Distinct().ToArray()
                             ?? Array.Empty<int>();

            Dictionary<int, HardGoodProductCode> hardGoodProductCodes = hgPcTids.Length > 0 
                ? hardGoodProductCodeRepository.GetMany(hgPcTids).ToDictionary(pc => pc.Id, pc => pc) 
                : new Dictionary<int, HardGoodProductCode>();
            
            // Map the hard good items in the maintenance work order status result to OrderLineItems
            foreach (MaintenanceOrderStatusHardGoodItem hardGoodItem in maintenanceWorkOrderStatus.HardGoodItems)
            {
                // Get the HardGoodProductCode for this hard good item
                int productCodeTId = hardGoodItem.ProductCode?.TId ?? -1;
                // Uses the same lookup as for service items: an unknown TId or -1 gives a
                // placeholder code that carries the TId and MId.
                HardGoodProductCode? hardGoodProductCode = hardGoodProductCodes.GetValueOrDefault(productCodeTId);
                
                OrderLineItem li = new OrderLineItem
                {
                    LineNumber = hardGoodItem.LineNumber.GetValueOrDefault(),
                    HardGoodProductCode = hardGoodProductCode ?? new HardGoodProductCode { Id = productCodeTId, Name = hardGoodItem.ProductCode?.MId },
                    AdditionalHardGoodShipQuantity = hardGoodItem.FulfilledQuantity
                };
                
                // The owner flag is set only when the server sends one, because
                // MergeMaintenanceLineItems compares owner flag Ids when matching hard goods.
                if (hardGoodItem.OrderItemOwnerFlag != null)
                {
                    li.OrderItemOwnerFlag = new OrderItemOwnerFlag { Id = hardGoodItem.OrderItemOwnerFlag.TId };
                }

                results.Add(li);
            }
        }
        
        return results;
    }

    /// <summary>
    /// With null or empty server items, the local list itself is returned unchanged, even if it is
    /// null. With a null local list, an empty list is returned and the server items are dropped.
    /// </summary>
    public List<OrderLineItem> MergeMaintenanceLineItems(List<OrderLineItem> localLineItems, List<OrderLineItem> serverLineItems)
    {
        // If there are no server line items, just return the local line items
        if (serverLineItems == null || serverLineItems.Count == 0)
        {
            return localLineItems;
        }
        
        // If there are no local line items, return a new empty list
        if (localLineItems == null)
        {
            return new List<OrderLineItem>();
        }
        
        // First, create a copy of the local line items so we don't modify the original
        List<OrderLineItem> mergedLineItems = new List<OrderLineItem>(localLineItems);
        
        // Process each server line item
        foreach (OrderLineItem serverLineItem in serverLineItems)
        {
            // Find a matching entry in the merged line items
            OrderLineItem? matchingLocalLineItem = mergedLineItems.FirstOrDefault(li =>
                // Match hard goods by their product code and line number
                // For hard goods, the OrderItemOwnerFlag is part of the logical line item identity
                (serverLineItem.IsHardGoodsLineItem && li.IsHardGoodsLineItem && 
                 li.HardGoodProductCode?.Id == serverLineItem.HardGoodProductCode?.Id && 
                 li.LineNumber == serverLineItem.LineNumber &&
                 li.OrderItemOwnerFlag?.Id == serverLineItem.OrderItemOwnerFlag?.Id) ||
                // Match service items by their product code and line number
                (serverLineItem.IsServiceItemLineItem && li.IsServiceItemLineItem && 
                 li.ServiceProductCode?.Id == serverLineItem.ServiceProductCode?.Id && 
                 li.LineNumber == serverLineItem.LineNumber)
                // Service items do not have an OrderItemOwnerFlag
            );
            
            if (matchingLocalLineItem != null)
            {
                // Update the fulfilled quantities from the server
                if (serverLineItem.IsHardGoodsLineItem)
                {
                    // Only the fulfilled quantity is taken from the server; the other fields of
                    // the local item stay as they were.
                    matchingLocalLineItem.AdditionalHardGoodShipQuantity = serverLineItem.AdditionalHardGoodShipQuantity;
                }
                else if (serverLineItem.IsServiceItemLineItem)
                {
                    matchingLocalLineItem.AdditionalServiceItemQuantity = serverLineItem.AdditionalServiceItemQuantity;
                }
            }
            else
            {
                // If no matching local line item, add the server line item to the merged list
                mergedLineItems.Add(serverLineItem);
            }
        }
        
        return mergedLineItems;
    }
    
    /// <summary>
    /// Creates a maintenance work order record.
    /// <para>If there is service items with different assets, they are grouped into separate requests.</para>
    /// </summary>
    public async Task CreateMaintenanceWorkOrderRecord(MaintenanceWorkOrderAction action)
    {
        // Requests are posted in the order they were split, and each post is awaited before the
        // next. If a post throws, the remaining requests are not sent, while the earlier ones have
        // already gone out.
        List<CreateMaintenanceRecord> requests = SplitAndCreateMaintenanceWorkOrderRequests(action);

        foreach (var createRequest in requests)
        {
            await PostAndThrowIfError(createRequest);
        }
    }
    
    /// <summary>
    /// Creates a complete maintenance work order record.
    /// </summary>
    public async Task CreateCompleteMaintenanceWorkOrderRecord(CompleteMaintenanceWorkOrderAction action)
    {
        // The complete record has no service items or hard goods, so it is always a single
        // request.
        var createRequest = CreateCompleteMaintenanceWorkOrderRequest(action);

        await PostAndThrowIfError(createRequest);
    }
    
    #region Guts
    
    /// <summary>
    /// The customer is set only when HolderId is present and greater than 0. Start and end dates
    /// are both the current UTC time. The location is the session's default location, or 0 when
    /// none is set.
    /// </summary>
    private CreateCompleteMaintenanceRecord CreateCompleteMaintenanceWorkOrderRequest(CompleteMaintenanceWorkOrderAction action)
    {
        var defaultLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();

        CustomerRequestBasic? customer = action.Order?.HolderId is > 0
            ? new CustomerRequestBasic { TId = action.Order.HolderId.Value }
            : null;
        
        // Create the request
        var createRequest = new CreateCompleteMaintenanceRecord
        {
            UserEntryStartDate = DateTime.UtcNow,
            UserEntryEndDate = DateTime.UtcNow,
            OrderNumberScannable = new TelviNix.RestApi.Interface.Common.ScannableValue
            {
                Value = action.Order?.OrderNumber,
                EntryMethod = action.Order?.IsPlanned == true ? TelviNix.RestApi.Interface.Common.ValueEntryMethod.Scanned : TelviNix.RestApi.Interface.Common.ValueEntryMethod.Manual
            },
            Customer = customer,
            Location = new ExistingLocationIdentity { TId = defaultLocationTId },
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi()
        };
        
        // Return the request
        return createRequest;
    }
    
    /// <summary>
    /// When the action has no service items, no groups exist, so the list is empty and nothing is
    /// posted. Groups follow the order in which their keys first appear. Example: items A (code 1,
    /// assets 10 and 11), B (code 2, assets 11 and 10) and C (code 3, asset 12) get the keys
    /// "10,11", "10,11" and "12". That produces two requests, and the first gets index 0 and the
    /// hard goods.
    /// </summary>
    private List<CreateMaintenanceRecord> SplitAndCreateMaintenanceWorkOrderRequests(MaintenanceWorkOrderAction action)
    {
        List<CreateMaintenanceRecord> results = new List<CreateMaintenanceRecord>();

        List<MaintenanceServiceItemEntry> maintenanceServiceItems = action.ServiceItems.OfType<MaintenanceServiceItemEntry>().ToList();
        
        // Keys are computed per item but from every item with the same product code, so items
        // sharing a product code always end up in the same group.
        var groupedServiceItems = maintenanceServiceItems.GroupBy(si => GetServiceItemGroupKey(maintenanceServiceItems, si));

        int groupIndex = 0;
        foreach (var group in groupedServiceItems)
        {
            List<MaintenanceServiceItemEntry> serviceItems = group.ToList();
            CreateMaintenanceRecord createRequest = CreateMaintenanceWorkOrderRequest(action, serviceItems, groupIndex);
            results.Add(createRequest);
            groupIndex++;
        }

        return results;
    }

    private string GetServiceItemGroupKey(List<MaintenanceServiceItemEntry> allServiceItems, MaintenanceServiceItemEntry serviceItem)
    {
        // The asset ids are distinct and sorted, so the key does not depend on entry order. Null
        // ids sort first and are joined as empty text, so ids null and 5 give ",5".
        IOrderedEnumerable<int?> serviceItemAids = allServiceItems.Where(si => si.ServiceProductCode.Id == serviceItem.ServiceProductCode.Id)
            .ToList()
            .SelectMany(si => si.Assets)
            .Select(a => a.AssetId)
            .Distinct()
            .OrderBy(aid => aid);

        return String.Join(",", serviceItemAids);
    }

    /// <summary>
    /// groupIndex shifts the end date by 2 seconds per group, so the third group (index 2) ends 4
    /// seconds after action.Effective. MediaAssociationId is sent only when the action has media
    /// files, and it is sent on every group's request.
    /// </summary>
    private CreateMaintenanceRecord CreateMaintenanceWorkOrderRequest(MaintenanceWorkOrderAction action, List<MaintenanceServiceItemEntry> serviceItems, int groupIndex)
    {
        var defaultLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();

        // A customer is attached only for MaintenanceAtCustomer orders whose HolderId is greater
        // than 0. Other document types are sent without one.
        ScannableCustomerEntry? customer = action.Order is { DocumentType: Models.DocumentTypes.MaintenanceAtCustomer, HolderId: > 0 }
            ? new ScannableCustomerEntry { TId = action.Order.HolderId.Value }
            : null;
        
        // Create the request
        var createRequest = new CreateMaintenanceRecord
        {
            UserEntryStartDate = action.Started,
            UserEntryEndDate = action.Effective.AddSeconds(groupIndex * 2), //Adding seconds to skip past times running into each other
            OrderNumberScannable = GetOrderNumber(action),
            AutoAssignOrderNumber = false,
            TripNumber = action.Order?.TripNumber,
            Location = new ExistingLocationIdentity { TId = defaultLocationTId },
            Customer = customer,
            SubActions = GetSubActions(serviceItems),
            Assets = GetAssets(serviceItems, action.NewCustomAssetInfos),
            ServiceItems = GetServiceItems(serviceItems),
            Signature = new MaintenanceSignatureInformation
            {
                Image = action.SignatureData?.Bytes?.ToBase64String(),
                SignersName = action.SignersName
            },
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi(),
            // Support for attachments
            MediaAssociationId = action.ActionMediaFiles.Any() ? action.MediaAssociationId : null
        };
        
        // Hard goods are only added to the first request
        // Otherwise, the server will try to account for (i.e. check inventory) the hard goods multiple times
        if (groupIndex == 0)
        {
            createRequest.HardGoods = GetHardGoods(action);
        }
        
        // Return the request
        return createRequest;
    }

    /// <summary>
    /// Planned orders report their number as Scanned and all others as Manual. The complete-record
    /// request applies the same rule inline.
    /// </summary>
    private TelviNix.RestApi.Interface.Common.ScannableValue GetOrderNumber(MaintenanceWorkOrderAction action)
    {
        return new TelviNix.RestApi.Interface.Common.ScannableValue
            {
                Value = action.Order?.OrderNumber,
                EntryMethod = action.Order?.IsPlanned == true ? TelviNix.RestApi.Interface.Common.ValueEntryMethod.Scanned : TelviNix.RestApi.Interface.Common.ValueEntryMethod.Manual
            };
    }

    /// <summary>
    /// Items whose product code has no SubActionId add nothing. Repeated ids are collapsed, so
    /// three items that share SubActionId 4 give one SubActionIdentity.
    /// </summary>
    private static SubActionIdentity[] GetSubActions(List<MaintenanceServiceItemEntry> serviceItems)
    {
        // If there are no service items, return empty
        if (serviceItems.None())
        {
            return Array.Empty<SubActionIdentity>();
        }
        
        var result = serviceItems
            .Where(si => si.ServiceProductCode.SubActionId != null)
            .Select(si => si.ServiceProductCode.SubActionId!.Value).Distinct()
            .Select(said => new SubActionIdentity { TId = said })
            .ToArray();

        return result;
    }
    
    /// <summary>
    /// Produces one tagged asset per asset entry across all items in the group, with no
    /// de-duplication. An AssetId that is null or not greater than 0 is sent without a TId.
    /// </summary>
    private MaintenanceEnteredAssetCollection GetAssets(List<MaintenanceServiceItemEntry> maintenanceServiceItems, List<(AssetEntry AssetEntry, List<CustomAssetInfo>? CustomAssetInfos)> actionNewCustomAssetInfos)
    {
        var assets = maintenanceServiceItems.SelectMany(si => si.Assets);

        var result = new MaintenanceEnteredAssetCollection
        {
            Tagged = assets.Select(ae => new MaintenanceEnteredAsset
            {
                TId = ae.AssetId.GetValueOrDefault() > 0 ? ae.AssetId : null,
                Tag = ConvertToTag(ae.Tag),
                SerialNumber = ae.SerialNumber,
                TimeEntered = ae.EnteredAt,
                Geolocation = ae.Geolocation.ConvertForApi(),
                CustomProperties = GetCAIForAsset(actionNewCustomAssetInfos, ae)
            }).ToList()
        };
        
        return result;
    }

    private List<TelviNix.RestApi.Interface.Common.CustomAssetProperty>? GetCAIForAsset(List<(AssetEntry AssetEntry, List<CustomAssetInfo>? CustomAssetInfos)> actionNewCustomAssetInfos, AssetEntry ae)
    {
        // When nothing matches, FirstOrDefault returns a tuple of nulls, which the check below
        // turns into a null result. A matched entry with null infos also returns null.
        var tuple = actionNewCustomAssetInfos.FirstOrDefault(a => a.AssetEntry.Equals(ae));
        var (aEntry, cais) = tuple;
        if (cais == null)
        {
            return null;
        }

        // The infos come from the first entry whose AssetEntry equals this asset, so later entries
        // for the same asset are ignored.
        return tuple.CustomAssetInfos!.Select(cai => new TelviNix.RestApi.Interface.Common.CustomAssetProperty
        {
            TId = cai.TypeId,
            Value = cai.Value,
            UnitOfMeasure = GetUnitOfMeasureCode(cai.UnitOfMeasureId)
        }).ToList();
    }

    /// <summary>
    /// Returns null both for a null id and for an id the local repository does not know.
    /// </summary>
    private string? GetUnitOfMeasureCode(int? unitOfMeasureId)
    {
        if (unitOfMeasureId == null)
        {
            return null;
        }

        return unitOfMeasureRepository.Get(unitOfMeasureId.Value)?.Code;
    }

    /// <summary>
    /// The quantity sent is the number of assets entered for the item: two scanned assets give
    /// Quantity 2. A missing resolution code is sent as 0.
    /// </summary>
    private List<MaintenanceServiceItem> GetServiceItems(IEnumerable<MaintenanceServiceItemEntry> maintenanceServiceItems)
    {
        List<MaintenanceServiceItem> results = new List<MaintenanceServiceItem>();
        foreach (MaintenanceServiceItemEntry si in maintenanceServiceItems)
        {
            var entry = new MaintenanceServiceItem
            {
                ProductCode = new ServiceProductCodeExistsRequest { TId = si.ServiceProductCode.Id },
                LineNumber = si.LineNumber,
                Quantity = si.Assets.Count,
                ResolutionCodeId = si.ResolutionCode?.Id ?? 0,
                SerialNumber = si.SerialNumber,
                ServiceNotes = si.Notes,
                Geolocation = si.Geolocation.ConvertForApi()
            };
            results.Add(entry);
        }

        return results;
    }

    /// <summary>
    /// Hard goods that match a lot entry by owner flag, line number and product code are left out
    /// of the plain list. All remaining hard goods are sent with an empty lot number and their full
    /// quantity. Each lot entry is then expanded into one MaintenanceHardGood per lot with a
    /// positive quantity. Example: lots A:2, B:1 and C:0 on a matching hard good give two records,
    /// A with 2 and B with 1.
    /// </summary>
    private static List<MaintenanceHardGood> GetHardGoods(MaintenanceWorkOrderAction action)
    {
        List<HardGoodEntry> allHardGoods = action.HardGoods.ToList();
        // This is null when the action holds no lot data. In that case the filter below keeps
        // every hard good and the method returns right after it.
        List<OrderLineItem>? hardGoodLotNumbersWithQuantity = action.GetActionData<List<OrderLineItem>>(ActionDataType.MaintenanceHardGoodLotNumbersWithQuantity);
        
        // Start by creating MaintenanceHardGoods for non lot number hard goods
        List<MaintenanceHardGood> results = allHardGoods
            .Where(hg => hardGoodLotNumbersWithQuantity == null || hardGoodLotNumbersWithQuantity.Any(p => p.OrderItemOwnerFlag?.Id == hg.OrderItemOwnerFlagId && p.LineNumber == hg.LineNumber && p.HardGoodProductCode?.Id == hg.HardGoodProductCodeId) == false)
            .Select(hg => CreateMaintenanceHardGood(hg, String.Empty, hg.Quantity))
            .ToList();

        // Done if there are no lot number hard goods
        if (hardGoodLotNumbersWithQuantity.None())
        {
            return results;
        }
        
        // Add the lot number hard goods
        foreach (OrderLineItem hgq in hardGoodLotNumbersWithQuantity!)
        {
            // This lookup also requires matching notes and a hard good that has a quantity. A lot
            // entry with no such hard good adds nothing.
            var hg = allHardGoods.FirstOrDefault(h =>
                h.HasQuantity &&
                h.HardGoodProductCodeId == hgq.HardGoodProductCode?.Id &&
                h.OrderItemOwnerFlagId == hgq.OrderItemOwnerFlag?.Id &&
                h.LineNumber == hgq.LineNumber &&
                h.Notes == hgq.Notes
            );

            if (hg != null)
            {
                foreach (LotNumberWithDecimalQuantity lotNumberWithQuantity in hgq.LotNumbers.Where(h => h.Quantity > 0))
                {
                    results.Add(CreateMaintenanceHardGood(hg, lotNumberWithQuantity.LotNumber, lotNumberWithQuantity.Quantity));
                }
            }
        }

        return results;
    }

    /// <summary>
    /// A line number of 0 or less is sent as null. The caller decides the lot number and quantity,
    /// so the hard good's own Quantity is not read here.
    /// </summary>
    internal static MaintenanceHardGood CreateMaintenanceHardGood(HardGoodEntry hardGood, string lotNumber, decimal quantity)
    {
        var reference = new MaintenanceHardGood
        {
            OrderItemOwnerFlagId = hardGood.OrderItemOwnerFlagId,
            ProductCode = new HardGoodProductCodeReference { TId = hardGood.HardGoodProductCodeId, MId = hardGood.HardGoodProductCode.Name },
            Quantity = quantity,
            Geolocation = hardGood.Geolocation.ConvertForApi(),
            LotNumber = lotNumber,
            LineNumber = hardGood.LineNumber > 0 ? hardGood.LineNumber : null,
            LineItemComments = hardGood.Notes
        };

        return reference;
    }
    
    #endregion
}
