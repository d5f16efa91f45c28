/*
 * Runs the add-new workflow for bulk tanks. Holder, capacity, install date and a keyed-in flag are
 * kept in the base action's data store, and every asset kind except bulk tanks is switched off.
 * Two device config flags decide whether tags must be scanned and whether partial matching is
 * allowed. Saving inserts a BulkTank built from the first collected asset and that data, then asks
 * the assets service to create the action at the session's default location. Navigation skips the
 * owner holder step and clears its data when that step does not apply.
 */
using MobileAction = TelviNix.Mobile.Models.MobileAction;
using ProductCode = TelviNix.Mobile.Models.ProductCode;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using Microsoft.Maui.Controls;
using CommunityToolkit.Maui.Extensions;

namespace TelviNix.Mobile.UI.Actions
{
    public class AddBulkTankAction : BaseAddNewAction
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly AssetsService assetsService;
        private readonly DeviceConfig deviceConfig;
        private readonly NewBulkTanksRepository newBulkTanksRepository;

        /// <summary>
        /// String keys for values that have no ActionDataType; they share the same action data
        /// store as Holder.
        /// </summary>
        const string KeyedInHolderStateKey = "KeyedInHolder";
        const string MaxCapacityStateKey = "MaxCapacity";
        const string InstallDateStateKey = "InstallDate";

        public AddBulkTankAction(MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService) : base(action, config, state, geolocationService)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            assetsService = IoC.Resolve<AssetsService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            newBulkTanksRepository = IoC.Resolve<NewBulkTanksRepository>();
        }

        public Holder Holder
        {
            get => GetActionData<Holder>(ActionDataType.Holder);
            set => SetActionData(ActionDataType.Holder, value);
        }

        public bool KeyedInHolder
        {
            get => GetActionData<bool>(KeyedInHolderStateKey);
            set => SetActionData(KeyedInHolderStateKey, value);
        }

        public Measurement MaxCapacity
        {
            get => GetActionData<Measurement>(MaxCapacityStateKey);
            set => SetActionData(MaxCapacityStateKey, value);
        }

        public DateTime? InstallDate
        {
            get => GetActionData<DateTime?>(InstallDateStateKey);
            set => SetActionData(InstallDateStateKey, value);
        }


        public override bool CollectAssetFamily => false;

        public override bool RequiresAssetToBeFound => false;

        /// <summary>
        /// Partial matching on key identifiers stays on unless the device config disables it for
        /// add-new.
        /// </summary>
        public override bool AllowPartialMatches => !deviceConfig.DisablePartialMatchingOnKeyIdentifiersDuringAddNew;

        /// <summary>
        /// A tag scan is required unless the device config lets users key in the track number for
        /// new bulk tanks.
        /// </summary>
        public override bool MustScanTag => !deviceConfig.AllowUsersToKeyInTrackNumForAddNewBulkTank;

        public override bool ActionSubTypeUsesKeyField => true;

        public override bool AlwaysShowPossibleAssets => false;

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var productCode = GetActionData<ProductCode>(ActionDataType.ProductCode);
            // Only the first collected asset is used; with none, nothing is inserted and no action
            // is created.
            var asset = Assets.FirstOrDefault();
            if (asset is null)
            {
                return;
            }

            // Expects Holder and MaxCapacity to be set by earlier steps; the int cast drops any
            // fractional capacity toward zero, e.g. 500.7 becomes 500.
            newBulkTanksRepository.Insert(new BulkTank
            {
                ProductCode = productCode,
                TrackNum = asset.Tag.Value,
                CrossRef = asset.SerialNumber,
                HolderStr = Holder.MId,
                MaxCapacity = (int)MaxCapacity.Value,
                MaxCapacityUnitOfMeasure = MaxCapacity.UnitOfMeasure
            });

            // With no default location set, GetValueOrDefault yields the type's default (zero for
            // a numeric id); the insert above always happens before the action is created.
            var locationTId = preferencesManager.AuthenticationSession.DefaultLocationTId.GetValueOrDefault();
            await assetsService.CreateAddBulkTankAction(this, locationTId);
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            // A veto from the base class always wins over the checks below.
            if (!base.CanNavigateTo(step))
            {
                return false;
            }

            // Skip the owner holder page if not supported
            if (step.View == MobileViews.SelectOwnerHolder)
            {
                if (deviceConfig.OwnerHolderSetting == OwnedByCustomerType.Disabled)
                {
                    // Clearing OwnerHolder keeps an earlier pick from being saved when the step is
                    // skipped.
                    SetActionData<Holder>(ActionDataType.OwnerHolder, null);
                    return false;
                }
                else if (GetActionData<Ownership>(ActionDataType.Ownership).OwnershipTypeId != OwnershipTypes.CustomerOwned)
                {
                    // Reads the Ownership data, so ownership must already be chosen; the step is
                    // shown only for customer-owned tanks.
                    SetActionData<Holder>(ActionDataType.OwnerHolder, null);
                    return false;
                }
            }

            return true;
        }

        public override bool SupportsContainers => false;

        public override bool SupportsBundles => false;

        public override bool SupportsPacks => false;

        public override bool SupportsRegularAssets => false;

        public override bool SupportsBulkTanks => true;

        /// <summary>
        /// Error text used when the chosen asset is not a bulk tank.
        /// </summary>
        public override string CannotEditRegularAssetMessage => LocalizableStrings.SelectedNonBulkAssetErrorMessageX0;
    }
}
