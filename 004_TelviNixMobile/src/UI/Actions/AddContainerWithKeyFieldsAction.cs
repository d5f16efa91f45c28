/*
 * Variant of the add-container workflow built on BaseAddNewAction. A tag must be scanned and key
 * fields are used, with only containers supported. Saving and the owner-holder step work exactly
 * as in AddContainerAction. The record is created through ContainersService with the session's
 * default location. SelectOwnerHolder is skipped, with OwnerHolder cleared, unless owner holders
 * are enabled and ownership is customer-owned.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Core.Services;
    using Infrastructure;
    using Infrastructure.Interfaces;
    using Localization;
    using Models;

    public class AddContainerWithKeyFieldsAction : BaseAddNewAction, IAddNewItemAction
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly ContainersService containersService;
        private readonly DeviceConfig deviceConfig;

        public bool ValidatesTagOnline => true;
        public bool AllowManualInputForSerialNumber => deviceConfig.EnableCrossRefEntryOnAddContainer;
        public bool UseContainerTerms => true;
        /// <summary>
        /// The asset doesn't have to exist already. Partial matches are offered unless the device
        /// config sets DisablePartialMatchingOnKeyIdentifiersDuringAddNew.
        /// </summary>
        public override bool RequiresAssetToBeFound => false;
        public override bool AllowPartialMatches => !deviceConfig.DisablePartialMatchingOnKeyIdentifiersDuringAddNew;

        public override bool MustScanTag => true;
        public override bool ActionSubTypeUsesKeyField => true;

        /// <summary>
        /// Of the four item kinds only containers are supported, and the asset family is not
        /// collected.
        /// </summary>
        public override bool SupportsRegularAssets => false;
        public override bool SupportsContainers => true;
        public override bool SupportsBundles => false;
        public override bool SupportsPacks => false;

        public override bool CollectAssetFamily => false;
        public override bool AlwaysShowPossibleAssets => false;

        public override string ChooseAssetInstruction
        {
            get
            {
                // Example: partial matching allowed, entry type SerialNumber and no exact match
                // gives the add-container instruction. If any of the three is false, such as an
                // exact match being found, the edit-container instruction is shown. The lookup
                // runs only after the first two conditions hold.
                return AllowPartialMatches
                    && EntryType == AssetEntryType.SerialNumber
                    && NoExactMatchFoundForLookupCriteria()
                        ? LocalizableStrings.AddContainerChooseAssetInstruction
                        : LocalizableStrings.EditContainerChooseAssetInstruction;
            }
        }

        public AddContainerWithKeyFieldsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            containersService = IoC.Resolve<ContainersService>();

            var deviceConfigManager = IoC.Resolve<IDeviceConfigManager>();
            deviceConfig = deviceConfigManager.Current;
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var defaultLocationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
            await containersService.CreateAddContainerRecord(this, defaultLocationTId);
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
            {
                return false;
            }

            if (step.View == MobileViews.SelectOwnerHolder)
            {
                if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Disabled)
                {
                    SetActionData(ActionDataType.OwnerHolder, (Holder)null);
                    return false;
                }

                var ownership = GetActionData(ActionDataType.Ownership);
                if (ownership.OwnershipTypeId != OwnershipTypes.CustomerOwned)
                {
                    SetActionData(ActionDataType.OwnerHolder, (Holder)null);
                    return false;
                }
            }

            return true;
        }
    }
}
