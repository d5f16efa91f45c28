/*
 * Lets the user pick a complaint reason for a full or empty complaint and, on Save, records a
 * complaint action locally. The constructor reads complaint options from the workflow.
 * InitializeAsync loads the reason options for the action id and gives their display names to the
 * adapter, whose selection callback stores the chosen option id. BeforeNextAsync then builds the
 * complaint action, attaches the workflow's complaint asset, writes the reason and holder code as
 * form field values and completes it. GetResult returns that same asset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DeliveryComplaintSelectReasonController : BaseSecondaryWorkflowController<IDeliveryComplaintSelectReasonAdapter, DeliveryComplaintSelectReasonController>
    {
        private readonly LookupRepository lookupRepository;
        private readonly IFormFieldRepository formFieldRepository;
        private readonly DeliveryComplaintOptions options;
        /// <summary>
        /// Pairs of option id and display name. The adapter list is built from this same sequence,
        /// so a list index maps back to the pair at that position.
        /// </summary>
        private IEnumerable<(int, string)> reasons;
        private int? selectedReasonOptionId;

        public DeliveryComplaintSelectReasonController(IDeliveryComplaintSelectReasonAdapter adapter) : base(adapter)
        {
            lookupRepository = IoC.Resolve<LookupRepository>();
            formFieldRepository = IoC.Resolve<IFormFieldRepository>();
            // When the workflow holds no options, a default instance is used, and its
            // MobileActionId then decides whether GetTitle succeeds.
            options = Workflow.GetData<DeliveryComplaintOptions>(Workflow.WorkflowOptionsKey) ?? new DeliveryComplaintOptions();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Adapter.ViewTitle = GetTitle();
            Adapter.ItemSelectedAtIndex = ItemSelected;
            // Save stays disabled until ItemSelected records a reason.
            Adapter.CanContinue = false;

            reasons = lookupRepository.GetFormFieldOptionsFor(options.MobileActionId, CustomAssetInfoTypeIds.StoppedReason).Select(r => (r.Id, r.DisplayName));
            Adapter.Reasons = reasons.Select(r => r.Item2);
        }

        protected override string GetNextLabel()
        {
            return LocalizableStrings.MenuSave;
        }

        private IAssetEntry ComplaintAsset => Workflow.GetData<IAssetEntry>("DeliveryComplaint_Asset");

        private string GetTitle()
        {
            switch (options.MobileActionId)
            {
                case MobileActionId.FullComplaint:
                    return LocalizableStrings.ComplaintFullTitle;
                case MobileActionId.EmptyComplaint:
                    return LocalizableStrings.ComplaintEmptyTitle;
            }

            // Any other action id stops initialization with this exception.
            throw new InvalidOperationException("Unexpected MobileActionId {0}".FormatUsing(options.MobileActionId));
        }

        private void ItemSelected(int index)
        {
            var reason = reasons.ElementAt(index);
            selectedReasonOptionId = reason.Item1;
            Adapter.CanContinue = selectedReasonOptionId != null;
        }

        protected override object GetResult() 
        {
            return ComplaintAsset;
        }

        protected override async Task BeforeNextAsync() 
        {
            await StoreActionLocally();
        }

        private async Task StoreActionLocally() 
        {
            if (selectedReasonOptionId == null)
            {
                throw new InvalidOperationException("Cannot save complaint record until a reason is selected.");
            }

            var mobileAction = new MobileAction { TId = options.MobileActionId };
            var geolocationService = IoC.Resolve<IGeolocationServiceFactory>().Create();
            // Flags the current main action as having had a secondary action performed, before the
            // complaint is built and completed.
            AppData.CurrentAction.PerformedSecondaryAction = true;
			// Started is copied from the workflow options rather than taken at this point.
			var complaintAction = new ComplaintAction(mobileAction, null, null, geolocationService) { Started = options.Started };
            AddComplaintAssetToAction(complaintAction);

            // Looks the pair up again by id so the reason's display name is stored with its
            // invariant-culture id string. For example, option 7 is saved as value "7" with its
            // name as the display value.
            var selectedReason = reasons.First(r => r.Item1 == selectedReasonOptionId);
            SaveDynamicFormData(complaintAction, FormFieldIds.StoppedReason, selectedReasonOptionId.Value.ToString(CultureInfo.InvariantCulture), selectedReason.Item2); // formfield id 5000129 is "Complaint Reason"
            SaveDynamicFormData(complaintAction, FormFieldIds.ComplaintCustomer, options.Holder?.MId); // formfield id 5000130 is "holder code"
			var preferences = IoC.Resolve<IPreferencesManager>();
			// Completion uses the stored session and server config, and the completion sound, if
			// any, plays only after it finishes.
			await complaintAction.OnCompleted(preferences.AuthenticationSession, preferences.ServerConfig);
			if (complaintAction.CompletedSound != null) 
            {
				Adapter.PlaySound(complaintAction.CompletedSound.Value);
			}
        } 

        private void AddComplaintAssetToAction(BaseAction action) 
        {
            // Dispatches on the runtime type of the workflow asset. A null asset, or any other
            // implementation, falls to the default branch and aborts the save.
            switch (ComplaintAsset) 
            {
                case ContainerEntry container:
                    action.AddContainer(container);
                    break;
                case AssetEntry asset:
                    action.AddAsset(asset);
                    break;
                case NotScannedAssetEntry notScanned:
                    action.AddNonHolderNotScannedAsset(notScanned);
                    break;
                default:
                    throw new InvalidOperationException("Unexpected IAssetEntry implementation");
            }
        }

        private void SaveDynamicFormData(BaseAction action, int formFieldId, string value, string displayValue = null) 
        {
            var formField = formFieldRepository.GetFormFieldFor(formFieldId);
            // HasBeenSet marks the value as filled even when value is null, as happens for a
            // missing holder code.
            var fieldValue = new DynamicFormFieldValue { Value = value, DisplayValue = displayValue, HasBeenSet = true };
            var dynamicFormField = DynamicFormField.Create(formField, fieldValue);
            action.SetDynamicFormFieldValue(dynamicFormField, false, false);
        }
    }
}
