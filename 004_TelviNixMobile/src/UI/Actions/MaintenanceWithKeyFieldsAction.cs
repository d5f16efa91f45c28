/*
 * Sets up a key-field maintenance action in which an asset must be found, partial matches are
 * allowed and no tag scan is needed; regular assets, bundles and bulk tanks qualify, but
 * containers and packs do not. Before saving, the selected asset is wrapped in a transfer request
 * stored in app data. Saving hands the whole action to the maintenance service. A decorator built
 * around this instance supplies the computed action id and collects any missing properties for a
 * chosen asset.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Actions
{
    public class MaintenanceWithKeyFieldsAction : KeyFieldAction
    {
        readonly AppData appData;
        readonly MaintenanceService service;
        readonly MaintenanceActionDecorator decorator;

        public MaintenanceWithKeyFieldsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
        {
            appData = IoC.Resolve<AppData>();
            service = IoC.Resolve<MaintenanceService>();
            // The decorator receives this instance while the constructor is still running.
            decorator = new MaintenanceActionDecorator(this);
        }

        public override bool RequiresAssetToBeFound => true;

        public override bool AllowPartialMatches => true;

        public override bool MustScanTag => false;

        public override string ChooseAssetInstruction => LocalizableStrings.ChooseMaintenanceAssetPrompt;

        public override bool ActionSubTypeUsesKeyField => true;

        public override bool SupportsRegularAssets => true;

        public override bool SupportsContainers => false;

        public override bool SupportsBundles => true;

        public override bool SupportsPacks => false;

        public override bool SupportsBulkTanks => true;

        public override bool AlwaysShowPossibleAssets => false;

        /// <summary>
        /// The count is fixed at one, formatted with ToCultureString.
        /// </summary>
        public override string AllAssetsCount => 1.ToCultureString();

        public override int ComputedActionId => decorator.ComputedActionId;

        public override void BeforeSave()
        {
            base.BeforeSave();

            // With no selected asset this method stores nothing under the request key.
            if (SelectedAsset != null)
            {
                // The entry is stamped with the current UTC time, and CurrentTag gets a null tag
                // value when the entry has no tag.
                var entry = AssetEntry.FromAssetSearchResult(SelectedAsset, false, DateTime.UtcNow, false);
                var request = new TransferActionRequest()
                {
                    ActionId = 4,
                    Assets = new List<AssetEntry>() { entry },
                    CurrentTag = ScannedItem.WithTag(entry.Tag?.Value),
                    SerialNumber = entry.SerialNumber,
                    StartingView = MobileViews.ChooseAsset
                };
                appData.Set("transferActionRequest", request);
            }
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            await service.CreateMaintenanceRecord(this);//create a maintenance record for the selected asset
        }

        public override async Task<bool> ProcessChosenAsset(IAdapter adapter, AssetSearchResult asset)
        {
            // A null list of missing ids becomes an empty collection, so the decorator never
            // receives null.
            var missingPropertyIds = asset.MissingPropertyFieldIds ?? [];

            // The callback writes the collected serial onto the same asset instance passed in.
            return await decorator.CollectMissingProperties(adapter, missingPropertyIds, true, asset.SerialNumber, serial =>
            {
                asset.SerialNumber = serial;
            });
        }

        public override IAssetSearchResultFormatter AssetSearchResultFormatter => new MaintenanceAssetSearchResultFormatter(this);
    }
}
