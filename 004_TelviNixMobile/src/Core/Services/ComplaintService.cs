/*
 * Turns a ComplaintAction gathered on the device into a CreateComplaintRecord request and posts it
 * to the API. The action's location, timing, geolocations, form entries and two kinds of assets
 * are mapped into API identity and asset types, and nothing from the response is returned.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.Mobile.Core.Services
{
    public class ComplaintService : BaseService
    {
        public async Task CreateComplaintRecord(ComplaintAction action)
        {
            // Origin location is read from the action data and may be absent; it goes through
            // NullOr so that only its TId becomes the complaint's location identity.
            var originLocation = action.GetActionData<Location>(ActionDataType.Location);
            // The action's own ActionId becomes the ComplaintType TId. A tagged asset sends its
            // AssetId only when positive, so 7 is sent as 7 while 0 or null is sent as null. When
            // Assets or NonHolderNotScannedAssets is null, the ?. chain leaves that list null
            // instead of empty.
            var complaint = new CreateComplaintRecord
            {
                Location = originLocation.NullOr(l => new ExistingLocationIdentity { TId = l.TId }),
                ComplaintType = new ComplaintActionIdentity { TId = action.ActionId },
                UserEntryStartDate = action.Started,
                UserEntryEndDate = action.Effective,
                Geolocations = action.Geolocations.ConvertForApi(),
                DynamicFormEntries = GetDynamicFormEntries(action),
                Assets = new ComplaintAssetCollection
                {
                    Tagged = action.Assets
                        ?.Select(a => new ComplaintEnteredAsset
                        {
                            Tag = ConvertToTag(a.Tag),
                            SerialNumber = a.SerialNumber,
                            TimeEntered = a.EnteredAt,
                            Geolocation = a.Geolocation.ConvertForApi(),
                            TId = a.AssetId is > 0 ? a.AssetId : null,
                            ProductCode = new ProductCodeExistsRequest
                            {
                                TId = a.ProductCode.Id
                            }
                        })?.ToList(),
                    NonHolderNotScanned = action.NonHolderNotScannedAssets
                        ?.Select(a => new ComplaintNotScannedAsset
                        {
                            ProductCode = new ProductCodeExistsRequest
                            {
                                TId = a.ProductCode.Id
                            },
                            Quantity = a.Quantity,
                            BillingCode = a.OrderItemOwnerFlag.AccountingCode,
                            Geolocation = a.Geolocation.ConvertForApi()
                        })?.ToList()
                }
            };
            
            // The post result is discarded, so a caller learns the outcome only by whether this
            // await completes or throws.
            await PostAndThrowIfError(complaint, true, true);
        }
    }
}
