/*
 * Builds a request that sends several assets to maintenance from a SendToMaintenanceAction, then
 * posts it. Building and posting are separate public steps, so the request can be created without
 * sending it. Tagged assets are mapped the same way as in record creation. The optional location
 * identity is attached only when a location id is supplied.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.Mobile.Core.Services
{
    public class SendToMaintenanceService : BaseService
    {
        /// <summary>
        /// Posting throws on failure, so the caller must handle the exception.
        /// </summary>
        public async Task CreateSendToMaintenanceRecord(SendToMaintenanceAction action, int? locationIId)
        {
            var request = CreateSendToMaintenanceRecordRequest(action, locationIId);
            await PostAndThrowIfError(request);
        }

        /// <summary>
        /// Only tagged assets are included. Assets with no positive AssetId are sent with a null
        /// TId and identified by tag or serial number instead.
        /// </summary>
        public CreateSendMultipleAssetsToMaintenanceRecord CreateSendToMaintenanceRecordRequest(SendToMaintenanceAction action, int? locationIId)
        {
            var entries = new SendToMaintenanceEnteredAssetCollection
            {
                Tagged = action.Assets.Select(ae => new SendToMaintenanceEnteredAsset
                {
                    TId = ae.AssetId > 0 ? ae.AssetId : null,
                    Tag = ConvertToTag(ae.Tag),
                    SerialNumber = ae.SerialNumber,
                    TimeEntered = ae.EnteredAt,
                    Geolocation = ae.Geolocation.ConvertForApi()
                }).ToList()
            };

            // Media is linked only when files exist, and a null locationIId leaves Location null.
            var model = new CreateSendMultipleAssetsToMaintenanceRecord
            {
                Assets = entries,
                DynamicFormEntries = GetDynamicFormEntries(action),
                Geolocations = action.Geolocations.ConvertForApi(),
                UserEntryEndDate = action.Effective,
                UserEntryStartDate = action.Started,
                MediaAssociationId = action.ActionMediaFiles.Any() ? action.MediaAssociationId : null,
                Location = locationIId.NullOr(id => new ExistingLocationIdentity { TId = id })
            };
            return model;
        }
    }
}
