using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Actions.Delivery;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Rack and asset family rows shared by the fill and lot screens. The choices are kept on the
    /// action; the asset family list follows the chosen rack, and scans are resolved through the
    /// rack info scan handler.
    /// </summary>
    public class EnterRackInfoComponentController : BaseComponentController<IEnterRackInfoComponentAdapter, IAdapter>
    {
        private readonly IRackInfoAction action;
        private readonly INavigationProvider navigationProvider;
        private readonly RackInfoScanHandler rackInfoScanHandler;
        private readonly RackRepository rackRepository;
        private readonly AssetFamilyRepository assetFamilyRepository;
        private readonly RackAssetFamilyRepository rackAssetFamilyRepository;
        private SearchableRowComponentController<Rack> rackSearchRow;
        private SearchableRowComponentController<AssetFamily> assetFamilySearchRow;
        private string emptySelectionText;
        private bool isRequired;

        public EnterRackInfoComponentController(IEnterRackInfoComponentAdapter adapter, IAdapter parentAdapter, IRackInfoAction action)
            : base(adapter, parentAdapter)
        {
            this.action = action;
            navigationProvider = IoC.Resolve<INavigationProvider>();
            rackInfoScanHandler = IoC.Resolve<RackInfoScanHandler>();
            rackRepository = IoC.Resolve<RackRepository>();
            assetFamilyRepository = IoC.Resolve<AssetFamilyRepository>();
            rackAssetFamilyRepository = IoC.Resolve<RackAssetFamilyRepository>();
        }

        /// <summary>
        /// Receives a pressure read from a scan; the handler calls it like a method.
        /// </summary>
        public Action<decimal> SetPressureFromScan { get; set; } = _ => { };

        public Action Validate { get; set; } = () => { };

        public Func<Rack, Task> AfterRackSet { get; set; } = _ => Task.CompletedTask;

        public Func<AssetFamily, Task> AfterAssetFamilySet { get; set; } = _ => Task.CompletedTask;

        /// <summary>
        /// Asked before a picked or scanned rack replaces the current one; false keeps the current
        /// rack. Clearing the rack is not asked.
        /// </summary>
        public Func<Rack, Task<bool>> IsValidRackSelection { get; set; } = _ => Task.FromResult(true);

        /// <summary>
        /// Asked before a picked or scanned asset family replaces the current one; false keeps the
        /// current family.
        /// </summary>
        public Func<AssetFamily, Task<bool>> IsValidAssetFamilySelection { get; set; } = _ => Task.FromResult(true);

        /// <summary>
        /// With an empty selection text the rows are required; with one they are optional filters
        /// that offer a "None" choice and show the text while nothing is chosen.
        /// </summary>
        public void Initialize(string emptySelectionText = null)
        {
            this.emptySelectionText = emptySelectionText;
            isRequired = emptySelectionText.DoesNotHaveValue();

            rackSearchRow = new SearchableRowComponentController<Rack>(Adapter.RackSearch, ParentAdapter, RackSearchOptions, new SearchableRowConfig<Rack>
            {
                SelectedActionAsync = (rack, _) => SelectRack(rack)
            });
            rackSearchRow.Initialize();

            assetFamilySearchRow = new SearchableRowComponentController<AssetFamily>(Adapter.AssetFamilySearch, ParentAdapter, AssetFamilySearchOptions, new SearchableRowConfig<AssetFamily>
            {
                SelectedActionAsync = (assetFamily, _) => SelectAssetFamily(assetFamily)
            });
            assetFamilySearchRow.Initialize();

            UpdateRackDisplayText();
            UpdateAssetFamilyDisplayText();
            EnableDisableAssetFamilySearch();
        }

        private SearchOptions RackSearchOptions
        {
            get
            {
                var options = SearchOptions.Racks(isRequired);
                options.NoneItemText = isRequired ? null : LocalizableStrings.None;
                return options;
            }
        }

        /// <summary>
        /// Lists only the asset families of the chosen rack.
        /// </summary>
        private SearchOptions AssetFamilySearchOptions
        {
            get
            {
                var options = SearchOptions.AssetFamiliesForRack(action.Rack?.Id, isRequired);
                options.NoneItemText = isRequired ? null : LocalizableStrings.None;
                return options;
            }
        }

        public void UpdateRackDisplayText()
        {
            rackSearchRow.DisplayText = action.Rack?.Name ?? emptySelectionText;
        }

        public void UpdateAssetFamilyDisplayText()
        {
            assetFamilySearchRow.DisplayText = action.AssetFamily?.Name ?? emptySelectionText;
        }

        /// <summary>
        /// The asset family row is usable only while the chosen rack has asset families; without a
        /// rack it is disabled.
        /// </summary>
        public void EnableDisableAssetFamilySearch()
        {
            assetFamilySearchRow.Disabled = rackAssetFamilyRepository.CountAssetFamilies(action.Rack?.Id) == 0;
        }

        private async Task SelectRack(Rack rack)
        {
            if (rack != null && !await IsValidRackSelection(rack))
            {
                // The row already shows the picked rack, so it is set back to the kept one.
                UpdateRackDisplayText();
                return;
            }

            await SetRack(rack);
        }

        private async Task SelectAssetFamily(AssetFamily assetFamily)
        {
            if (!await IsValidAssetFamilySelection(assetFamily))
            {
                UpdateAssetFamilyDisplayText();
                return;
            }

            await SetAssetFamily(assetFamily);
        }

        /// <summary>
        /// Stores the rack on the action. An asset family that the new rack does not fill is
        /// cleared, and the asset family list is limited to the new rack.
        /// </summary>
        public async Task SetRack(Rack rack)
        {
            action.Rack = rack;
            UpdateRackDisplayText();
            assetFamilySearchRow.SetOptions(AssetFamilySearchOptions);
            SaveCrashRecovery();

            if (action.AssetFamily != null && (rack == null || !rackAssetFamilyRepository.AssetFamilyIsForRackFilling(action.AssetFamily.Id, rack.Id)))
            {
                await SetAssetFamily(null);
            }

            EnableDisableAssetFamilySearch();

            await AfterRackSet(rack);

            Validate();
        }

        private async Task SetAssetFamily(AssetFamily assetFamily)
        {
            action.AssetFamily = assetFamily;
            UpdateAssetFamilyDisplayText();
            SaveCrashRecovery();

            await AfterAssetFamilySet(assetFamily);

            Validate();
        }

        /// <summary>
        /// Opens the scan screen for a rack or an asset family, and a pressure when it is collected.
        /// </summary>
        public async Task Scan(bool shouldCollectPressure = false)
        {
            var options = new ScanItemsOptions
            {
                Title = LocalizableStrings.ScanAnItemPrompt,
                ItemTypes = ScanItemTypes(shouldCollectPressure),
                NotifyUserOnSuccess = false
            };

            var scannedItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, options);

            // Only the first scanned item is used.
            if (scannedItems.None())
            {
                return;
            }

            await rackInfoScanHandler.ParseScan(scannedItems[0], shouldCollectPressure, this, action.Rack?.Id);
        }

        /// <summary>
        /// A hardware scan that fails the rack info specification is refused with its message.
        /// </summary>
        public async Task HardwareScanReceived(string value, bool shouldCollectPressure = false)
        {
            var scannedItem = ScannedItem.FromHardwareScan(value);
            var specification = IoC.Resolve<RackInfoItemSpecification>();
            specification.ShouldValidatePressure = shouldCollectPressure;
            specification.RackId = action.Rack?.Id;

            if (!specification.IsSatisfiedBy(scannedItem))
            {
                ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem));
                NotifyUser(false);
                return;
            }

            await rackInfoScanHandler.ParseScan(scannedItem, shouldCollectPressure, this, action.Rack?.Id);
        }

        private static ScanItemType[] ScanItemTypes(bool shouldCollectPressure) => shouldCollectPressure
            ? new[] { ScanItemType.Rack, ScanItemType.AssetFamiliesForRack, ScanItemType.Pressure }
            : new[] { ScanItemType.Rack, ScanItemType.AssetFamiliesForRack };

        public async Task SetRackFromScan(int rackId)
        {
            var rack = rackRepository.Get(rackId);

            if (rack == null)
            {
                NotifyUnknownTagErrorMessage();
                return;
            }

            if (!await IsValidRackSelection(rack))
            {
                return;
            }

            NotifyUser(true);
            await SetRack(rack);
        }

        /// <summary>
        /// The scanned asset family must be one that the chosen rack fills.
        /// </summary>
        public async Task SetAssetFamilyFromScan(int assetFamilyId)
        {
            var assetFamily = assetFamilyRepository.Get(assetFamilyId);

            if (assetFamily == null || action.Rack == null || !rackAssetFamilyRepository.AssetFamilyIsForRackFilling(assetFamily.Id, action.Rack.Id))
            {
                ParentAdapter.ShowToast(LocalizableStrings.InvalidAssetFamilyForRackErrorMessage);
                NotifyUser(false);
                return;
            }

            if (!await IsValidAssetFamilySelection(assetFamily))
            {
                return;
            }

            NotifyUser(true);
            await SetAssetFamily(assetFamily);
        }

        public void NotifyUnknownTagErrorMessage()
        {
            ParentAdapter.ShowToast(LocalizableStrings.InvalidTagErrorMessage);
            NotifyUser(false);
        }

        public void ShowMenu(string title, List<MenuOption> options)
        {
            ParentAdapter.PlaySound(Sound.SelectionNeeded);
            ParentAdapter.ShowMenu(title, options);
        }
    }
}
