/*
 * Configures a key-field action for maintenance intake. Asset lookup accepts partial matches,
 * requires a scanned tag, always shows possible assets and an add-new option, and handles only
 * regular assets. Holder, notes and service product codes live in the action data store under enum
 * or typed keys. Choosing add new runs the secondary add-new workflow, saves its record and turns
 * the created asset into a search result that becomes the selected asset. Saving sends the whole
 * action to the maintenance service to create the intake record.
 */
namespace TelviNix.Mobile.UI.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TelviNix.Mobile.Core.Services;
    using TelviNix.Mobile.Data;
    using TelviNix.Mobile.Infrastructure;
    using TelviNix.Mobile.Infrastructure.Interfaces;
    using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
    using TelviNix.Mobile.Localization;
    using TelviNix.Mobile.Models;
    using TelviNix.Mobile.UI.Adapters;
    using TelviNix.Mobile.UI.Controllers.Options;

    public class MaintenanceIntakeAction : KeyFieldAction, IMaintenanceIntakeAction
    {
        #region Fields

        private readonly MaintenanceService service;
        private readonly INavigationProvider navigationProvider;

        #endregion

        #region Constructors

        public MaintenanceIntakeAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
            : base(action, config, state, geolocationService)
        {
            service = IoC.Resolve<MaintenanceService>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        #endregion

        #region Properties

        public Holder Holder
        {
            get => GetActionData<Holder>(ActionDataType.Holder);
            set => SetActionData(ActionDataType.Holder, value);
        }

        public static class DataKey
        {
            /// <summary>
            /// Typed keys let Notes and ServiceProductCodes read and write action data without
            /// naming a type argument; the strings are the stored key names.
            /// </summary>
            public static readonly ActionDataType.ActionDataIndex<String> Notes = new ActionDataType.ActionDataIndex<String>("Notes");

            public static readonly ActionDataType.ActionDataIndex<List<ServiceProductCode>> ServiceProductCodes =
                new ActionDataType.ActionDataIndex<List<ServiceProductCode>>("ServiceProductCodes");
        }

        public string Notes
        {
            get => GetActionData(DataKey.Notes);
            set => SetActionData(DataKey.Notes, value);
        }

        public List<ServiceProductCode> ServiceProductCodes
        {
            get => GetActionData(DataKey.ServiceProductCodes);
            set => SetActionData(DataKey.ServiceProductCodes, value);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await service.CreateMaintenanceIntakeRecord(this);
        }

        /// <summary>
        /// Lookup may end without a found asset; with AlwaysShowAddNewOption, the user can create
        /// one instead.
        /// </summary>
        public override bool RequiresAssetToBeFound => false;

        public override bool AllowPartialMatches => true;

        public override bool MustScanTag => true;

        public override string ChooseAssetInstruction => LocalizableStrings.ChooseMaintenanceAssetPrompt;

        public override bool AlwaysShowPossibleAssets => true;

        public override bool ActionSubTypeUsesKeyField => true;

        public override bool SupportsRegularAssets => true;

        public override bool SupportsContainers => false;

        public override bool SupportsBundles => false;

        public override bool SupportsPacks => false;

        public override bool AlwaysShowAddNewOption => true;

        public override bool IsAssetChoiceNeeded => true;

        public override bool AfterAddNewNavigateNext => false;

        #endregion

        #region Methods

        public override async Task<AssetSearchResult> OnAddNewSelected(IActionAdapter adapter)
        {
            // The start time is taken before the workflow opens and is passed with the saved
            // record, so that record spans the time spent in it.
            var started = DateTime.UtcNow;
            var result = await navigationProvider.StartSecondaryWorkflow<SecondaryAddNewResult>(
                adapter,
                SecondaryWorkflowType.SecondaryAddNew,
                new SecondaryAddNewOptions { CollectOrderItemOwnerFlag = true });

            // A null result means no asset was created, so null is returned and SelectedAsset is
            // left unchanged.
            if (result != null)
            {
                // The add-new record is saved before the new asset is selected.
                await SecondaryWorkflowPersistence.SaveSecondaryAddNewRecord(adapter, result, started, this);

                var asset = result.Asset;

                // Missing asset, product code and use state ids fall back to 0, while the
                // ownership id stays nullable. Product code details are all null when the new
                // asset has no product code.
                var newlyCreatedAsset = new AssetSearchResult
                {
                    TId = asset.AssetId ?? 0,
                    Tag = asset.Tag?.Value,
                    SerialNumber = asset.SerialNumber,
                    ProductCodeId = asset.ProductCode?.Id ?? 0,
                    ProductCode = asset.ProductCode?.Name,
                    ProductCodeDescription = asset.ProductCode?.Description,
                    OwnershipId = asset.Ownership?.Id,
                    Ownership = asset.Ownership?.Name,
                    UseStateId = asset.UseStateId ?? 0,
                    CustomAssetInfoProperties = asset.CustomAssetInfoProperties,
                    LotNumber = asset.LotNumber,
                    AssetCategory = asset.ProductCode?.AssetCategoryName,
                    AssetGroup = asset.ProductCode?.AssetGroupName,
                    AssetType = asset.ProductCode?.AssetTypeName,
                };

                // The new asset is both selected here and returned to the caller.
                SelectedAsset = newlyCreatedAsset;

                return newlyCreatedAsset;
            }

            return null;
        }

        protected override void AfterSelectedAssetSet(AssetSearchResult selectedAsset)
        {
            // Every selected asset counts as one item: the last known item count is set to 1, cast
            // to decimal? before it is stored.
            var quantity = 1;
            SetActionData(ActionDataType.LastKnownItemCount, (decimal?)quantity);
        }

        #endregion
    }
}
