/*
 * Removes scanned assets from a lot and records a chosen reason code. Assets come in through the
 * inherited asset-entry flow, which requires each scanned asset to be found and looks it up with
 * the remove-from-lot lookup type. The picked reason is kept in the action's data under its own
 * key. At save time the reason is copied into the reason form field, when that field is
 * configured, and then the assets service creates the record tied to the session's default
 * location.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public class RemoveFromLotAction : EnterAssetsAction, IActionWithReasonCode
    {
        private const string ReasonCodeKey = "RemoveFromLotAction_ReasonCode";
        private readonly AssetsService service;
        private readonly IFormFieldRepository formFieldRepository;

        public RemoveFromLotAction(MobileAction action,
                                   ActionConfig config,
                                   ActionState state,
                                   IGeolocationService geolocationService)
            : base(action,
                   config,
                   state,
                   geolocationService)
        {
            this.service = IoC.Resolve<AssetsService>();
            this.formFieldRepository = IoC.Resolve<IFormFieldRepository>();
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // When no reason form field is configured the lookup gives null and no reason value is
            // added to the form values, but the record is still created.
            var dffReasonCode = this.formFieldRepository.GetFormFieldFor(FormFieldIds.Reason);
            if (dffReasonCode != null)
            {
                // ReasonCode must be set before saving whenever the field exists, because its Id
                // and DisplayName are read here.
                var dffValue = new DynamicFormFieldValue
                {
                    Value = ReasonCode.Id.ToString(),
                    DisplayValue = ReasonCode.DisplayName,
                    HasBeenSet = true
                };

                // No update or validation callbacks, because the value comes from the reason code
                // picked earlier, not from this form; the field only carries it into the record.
                var dff = DynamicFormField.Create(dffReasonCode, dffValue);

                this.SetDynamicFormFieldValue(dff, false, false);
            }

            var preferencesManager = IoC.Resolve<IPreferencesManager>();
            var relatedToLocationId = preferencesManager.AuthenticationSession.DefaultLocationTId;
            await this.service.CreateRemoveFromLotRecord(this, relatedToLocationId);
        }

        public override EnterAssetsOptions EnterAssetsOptions =>
            new EnterAssetsOptions
            {
                ScanOptions = new AssetsEntryOptions
                {
                    RequireAssetToBeFound = true,
                    LookupType = LookupTypes.RemoveFromLot
                }
            };

        public int CustomAssetInfoOptionsTypeId => CustomAssetInfoTypeIds.RemovedFromLotReason;

        public CustomAssetInfoOption ReasonCode
        {
            get => this.GetActionData<CustomAssetInfoOption>(RemoveFromLotAction.ReasonCodeKey);
            set => this.SetActionData(RemoveFromLotAction.ReasonCodeKey, value);
        }
    }
}
