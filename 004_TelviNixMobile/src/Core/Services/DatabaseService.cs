/*
 * Downloads a reference or live database from the API as raw bytes. Get builds the request that
 * matches the database type, posts it with an optional progress callback inside
 * ExecuteApiAndWrapErrors, and returns the bytes as an ApiResponse. The reference request carries
 * inventory location, delivery route, working location, delivery counters and the app version. The
 * live request carries invoices to release, the working location and the parent holder for
 * customer audits.
 */
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Common;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Core.Services;

public class DatabaseService : BaseService
{
    /// <summary>
    /// invoiceStrsToRelease matters only for the live database and is ignored for reference
    /// requests. progressCallback is passed straight to the post, and its two long arguments come
    /// from PostDatabaseRequestAndThrowIfError.
    /// </summary>
    public async Task<ApiResponse<byte[]>> Get(DatabaseType databaseType, DatabaseSyncOptions options, List<string> invoiceStrsToRelease = null, Action<long, long> progressCallback = null)
    {
        return await ExecuteApiAndWrapErrors(async () =>
        {
            // The request is built inside the lambda, so the exception for an unknown database
            // type is also raised inside ExecuteApiAndWrapErrors.
            var request = CreateRequest(databaseType, options, invoiceStrsToRelease);

            var result = await PostDatabaseRequestAndThrowIfError(request, progressCallback: progressCallback);
            return new ApiResponse<byte[]>
            {
                Data = result
            };
        });
    }

    private IReturn<byte[]> CreateRequest(DatabaseType databaseType, DatabaseSyncOptions options, List<string> invoiceStrsToRelease = null)
    {
        IReturn<byte[]> request;

        switch (databaseType)
        {
            case DatabaseType.Reference:
                // Each update flag is sent with its new id, and the id is null when no new value
                // was chosen. The servicing location falls back to the session's default location
                // when no new working location is set.
                request = new MobileDatabaseSmartphoneReferenceRequest
                {
                    UpdateInventoryLocation = options.UpdateInventoryLocation,
                    NewInventoryLocationTId = options.NewInventoryLocation?.TId,
                    UpdateDeliveryRoute = options.UpdateDeliveryRoute,
                    NewDeliveryRouteTId = options.NewDeliveryRoute?.Id,
                    UpdateWorkingLocation = options.UpdateWorkingLocation,
                    ServicingLocation = options.NewWorkingLocation?.TId ?? PreferencesManager.AuthenticationSession.DefaultLocationTId,
                    CustomInfoToUpdate = GetCustomInfoToUpdate(),
                    AppVersion = PreferencesManager.AppVersion
                };
                break;
            case DatabaseType.Live:
                // The servicing location uses the same fallback as the reference request, so both
                // downloads name the same location for the same options.
                request = new MobileDatabaseSmartphoneLiveRequest
                {
                    InvoiceStrsToRelease = invoiceStrsToRelease,
                    ServicingLocation = options.NewWorkingLocation?.TId ?? PreferencesManager.AuthenticationSession.DefaultLocationTId,
                    UpdateWorkingLocation = options.UpdateWorkingLocation,
                    ParentHolderIdForCustomerAudit = options.ParentHolderIdForCustomerAudit
                };
                break;
            default:
                throw new Exception("Unknown databaseType");
        }
        return request;
    }

    /// <summary>
    /// Sends each truck delivery counter as a DeliveryCounter custom info update, keyed by the counter
    /// key with its value as text. No counters give a null list rather than an empty one.
    /// </summary>
    private List<CustomInfoUpdate> GetCustomInfoToUpdate()
    {
        // When the counters are null, the null-conditional Select and ToList give null, so no
        // custom info is sent.
        var deliveryCounters = IoC.Resolve<IPreferencesManager>().TruckDeliveryCounters;

        return deliveryCounters?.Select(d => new CustomInfoUpdate
        {
            TypeId = CustomInfo.KnownTypes.DeliveryCounter,
            ItemId = d.Key,
            Value = d.Value.ToString()
        }).ToList();
    }
}
