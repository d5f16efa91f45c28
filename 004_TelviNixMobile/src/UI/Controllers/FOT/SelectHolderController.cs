/*
 * Drives the holder-selection step of a move-assets action: it loads holders into the adapter,
 * optionally led by a no-change entry, and records the chosen holder in the action data under
 * ActionDataType.Holder. A holder can come from the adapter's HolderSelected callback, a hardware
 * scan or the modal scan view, and each path ends in HolderSelected, which stores it, refreshes
 * and saves crash recovery. Continuing is allowed only while a stored holder exists and is not the
 * no-holders placeholder, and Validate recomputes this after every refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Actions.FOT;
using TelviNix.Mobile.UI.Adapters.FOT;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.FOT
{
    public class SelectHolderController : BaseActionController<ISelectHolderAdapter, MoveAssetsAction, SelectHolderController>
    {
        private readonly HolderRepository repository;

        public SelectHolderController(ISelectHolderAdapter adapter) : base(adapter)
        {
            repository = IoC.Resolve<HolderRepository>();
        }

        protected override void Initialize()
        {
            Adapter.AcceptHardwareScans = HardwareScanAcceptance.WhenPreferred;

            base.Initialize();

            Adapter.HolderSelected = HolderSelected;
            Adapter.ScanHolder = ScanHolder;

            // LoadHolders runs first because Display may store the no-change entry as the holder;
            // the read below then picks that up, or a holder stored earlier, and shows it as
            // selected.
            LoadHolders();
            var selectedHolder = Action.GetActionData<Holder>(ActionDataType.Holder);
            if (selectedHolder != null)
            {
                Adapter.SelectedHolder = selectedHolder;
            }
            Validate();
        }

        private void LoadHolders()
        {
            var holders = repository.GetAllHolders();
            if (Action.ShowNoChange)
            {
                // The no-change entry is a Holder with only a localized name; Display takes
                // holders.First() as this entry, so Head must leave it at index 0.
                var noChange = new Holder() { Name = LocalizableStrings.NoChangeHolder };
                holders.Head(noChange);
            }

            Display(holders);
        }

        private void Display(List<Holder> holders)
        {
            // The list can only be empty here when ShowNoChange is off, since otherwise the
            // no-change entry was just added.
            if(holders.Any() == false)
            {
                // No holders available: show a placeholder entry in the list.
                holders.Add(new Holder() { Name = LocalizableStrings.NoHolderAvailable});
            }
            Adapter.Holders = holders;

            if (Action.ShowNoChange)
            {
                var noChange = holders.First();

                // The no-change entry becomes the default only when nothing is stored yet, so a
                // holder restored from an earlier visit is not overwritten.
                if (Action.GetActionData<Holder>(ActionDataType.Holder) == null)
                {
                    Adapter.SelectedHolder = noChange;

                    Action.SetActionData(ActionDataType.Holder, noChange);
                }
            }

            Refresh();
        }

        protected override async Task HardwareScanReceived(string value)
        {
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.FotCustomerId);
            var scannedItem = ScannedItem.FromHardwareScan(value);
            // The scan must pass the FotCustomerId specification and also resolve to a Holder; a
            // scan that passes but yields another item type takes the error branch.
            if (specification.IsSatisfiedBy(scannedItem) && scannedItem.Item is Holder holder)
            {
                Adapter.SelectedHolder = holder;
                HolderSelected(holder);
                NotifyUser(true);

            }
            else
            {
                // Uses the specification's message, falling back to the invalid-location text when
                // that is null.
                Adapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidLocationErrorMessage);
                NotifyUser(false);
                await Task.FromResult(true);
            }

        }

        private void HolderSelected(Holder holder)
        {
            Action.SetActionData(ActionDataType.Holder, holder);

            Refresh();

            // SaveCrashRecovery is called after SetActionData, so the newly chosen holder is
            // already in the action data when it runs.
            SaveCrashRecovery(null, null);
        }

        private async Task ScanHolder()
        {
            var navigationProvider = IoC.Resolve<INavigationProvider>();

            var options = new ScanItemsOptions()
            {
                Title = LocalizableStrings.ViewTitleScanFotHolder,
                ItemType = ScanItemType.FotCustomerId
            };

            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            // Only the first scanned item is used; an empty result or an item that is not a Holder
            // leaves the current selection unchanged.
            if (result.HasItems())
            {
                if (result[0].Item is Holder holder)
                {
                    Adapter.SelectedHolder = holder;
                    HolderSelected(holder);
                }
            }
        }

        protected override void Refresh()
        {
            base.Refresh();

            Validate();
        }

        private void Validate()
        {
            // Example: with ShowNoChange off and no holders, the only entry is the
            // NoHolderAvailable placeholder, so selecting it still leaves CanContinue false,
            // whereas the no-change entry passes.
            Adapter.CanContinue =
                Action.GetActionData<Holder>(ActionDataType.Holder) != null &&
                Action.GetActionData<Holder>(ActionDataType.Holder).Name != LocalizableStrings.NoHolderAvailable;
        }
    }
}
