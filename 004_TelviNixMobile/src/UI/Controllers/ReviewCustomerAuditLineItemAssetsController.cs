/*
 * Drives a modal screen that reviews the audit assets of one product code line item on the current
 * customer audit. InitializeAsync wires the adapter callbacks. From then on, each tab switch,
 * delete or refresh rebuilds the adapter's counts, note and rows from the action through
 * RefreshAdapter. selectedLineItemAssets mirrors the rows the user has toggled. It decides whether
 * the context menu is shown and which assets a delete removes. The selection is cleared on tab
 * switch, cancel, delete and done, so it never carries over between the Found and Missing lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewCustomerAuditLineItemAssetsController : BaseModalController<IReviewCustomerAuditLineItemAssetsAdapter, ReviewCustomerAuditLineItemAssetsController>
    {
        private readonly IEventTracker eventTracker;
        private readonly ProductCode lineItemProductCode;
        /// <summary>
        /// Selects the Found (Entered) or Missing list. It filters the displayed rows and gates the
        /// surprise-find note.
        /// </summary>
        private AuditAssetListMode assetListMode;
        private readonly List<ICustomerAuditLineItemAsset> selectedLineItemAssets = new List<ICustomerAuditLineItemAsset>();

        public ReviewCustomerAuditLineItemAssetsController(IReviewCustomerAuditLineItemAssetsAdapter adapter, ProductCode lineItemProductCode)
            : base(adapter)
        {
            eventTracker = IoC.Resolve<IEventTracker>();
            this.lineItemProductCode = lineItemProductCode;
        }

        /// <summary>
        /// Builds the controller for the given adapter and line item without returning it.
        /// </summary>
        public static void Create(IReviewCustomerAuditLineItemAssetsAdapter adapter, ProductCode lineItemProductCode)
            => new ReviewCustomerAuditLineItemAssetsController(adapter, lineItemProductCode);

        protected override async Task InitializeAsync()
        {
            // The base initialization runs first, and only then are the title, item name and event
            // handlers set on the adapter.
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleReviewAssets;
            Adapter.ItemName = lineItemProductCode.ItemDisplayName;
            Adapter.FoundAssetsSelected = FoundAssetsSelected;
            Adapter.MissingAssetsSelected = MissingAssetsSelected;
            Adapter.OnRowClick = OnRowClick;
            Adapter.DeleteClicked = DeleteClicked;
            Adapter.CancelClicked = CancelClicked;
            Adapter.Done = Done;
        }

        /// <summary>
        /// Reads AppData.CurrentAction again on each access. With the "as" cast, it is null when
        /// the current action is not a customer audit.
        /// </summary>
        private static CustomerAuditAction Action => AppData.CurrentAction as CustomerAuditAction;

        private void OnRowClick(ICustomerAuditLineItemAsset lineItemAsset, ISelectable selectableRow)
        {
            // Toggles the row and keeps the selection list in step with it, so the list always
            // matches the rows shown as selected.
            selectableRow.IsSelected = !selectableRow.IsSelected;

            if (selectableRow.IsSelected)
                selectedLineItemAssets.Add(lineItemAsset);
            else
                selectedLineItemAssets.Remove(lineItemAsset);

            UpdateContextMenu();
        }

        private void FoundAssetsSelected()
        {
            // reset selected assets if they're switching from Missing tab
            if (assetListMode == AuditAssetListMode.Missing)
                DeselectAllAssets();

            assetListMode = AuditAssetListMode.Entered;
            RefreshAdapter();
        }

        private void MissingAssetsSelected()
        {
            // reset selected assets if they're switching from Found tab
            if (assetListMode == AuditAssetListMode.Entered)
                DeselectAllAssets();

            assetListMode = AuditAssetListMode.Missing;
            RefreshAdapter();
        }

        private void CancelClicked()
        {
            DeselectAllAssets();
            Adapter.ShowContextMenu = false;
        }

        private void DeselectAllAssets()
        {
            selectedLineItemAssets.Clear();
            Adapter.DeselectAllAssets();
        }

        private async Task DeleteClicked()
        {
            // Only unique (scanned) assets can be deleted. A selection of not-scanned rows alone
            // ends in the "select an item" toast.
            var selectedAssets = selectedLineItemAssets.OfType<CustomerAuditLineItemUniqueAsset>().ToList();

            if (selectedAssets.None())
            {
                Adapter.ShowToast(LocalizableStrings.SelectItemToDeleteErrorMessage);
                return;
            }

            var remove = await Adapter.ConfirmAsync(
                LocalizableStrings.ConfirmItemDeleteTitle,
                LocalizableStrings.ConfirmItemDeleteMessage,
                LocalizableStrings.Remove,
                LocalizableStrings.DontRemove);

            if (!remove)
                return;

            foreach (var selectedAsset in selectedAssets)
            {
                // Finds the action's asset entry by asset id, track number and cross-reference,
                // and removes it only if one is found. One tracking event is sent for each
                // selected asset.
                var assetEntryToRemove = Action.Assets.SingleOrDefault(ae => ae.Matches(selectedAsset.AssetId, selectedAsset.TrackNum, selectedAsset.CrossRef));
                if (assetEntryToRemove != null)
                    Action.RemoveAsset(assetEntryToRemove);

                eventTracker.TrackEvent("Remove Asset from Customer Audit");
            }

            // Clearing the selection before the refresh lets UpdateContextMenu inside
            // RefreshAdapter hide the menu. The crash recovery save follows the removals so the
            // saved state reflects them.
            DeselectAllAssets();
            SaveCrashRecovery();
            RefreshAdapter();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            RefreshAdapter();
        }

        /// <summary>
        /// Recomputes everything on the screen from the action's current assets for this product
        /// code, then syncs the context menu with the selection.
        /// </summary>
        private void RefreshAdapter()
        {
            var lineItemAssets = Action.GetLineItemAssetsFor(lineItemProductCode.Id).ToArray();
            Adapter.ExpectedQuantity = GetExpectedQuantity(lineItemAssets).ToCultureString();
            Adapter.FoundAssetsQuantity = lineItemAssets.Count(a => a.IsFound).ToCultureString();
            Adapter.MissingAssetsQuantity = GetMissingAssetsQuantity(lineItemAssets).ToCultureString();
            Adapter.FoundAssetsNote = GetFoundAssetsNote(lineItemAssets.ToArray());
            Adapter.LineItemAssetsToDisplay = GetLineItemAssetsToDisplay(lineItemAssets);
            // The surprise-find note shows only on the Found list, and only when some surprise
            // find is on the current action.
            Adapter.ShowSurpriseFindNote = assetListMode == AuditAssetListMode.Entered && lineItemAssets.Any(a => a.IsSurpriseFind && a.IsOnAction);

            UpdateContextMenu();
        }

        private void UpdateContextMenu() => Adapter.ShowContextMenu = selectedLineItemAssets.Any();

        /// <summary>
        /// A unique asset counts 1 when expected, and a not-scanned asset adds its expected
        /// quantity. For example, two expected unique assets plus a not-scanned entry expecting 5
        /// give 7. GetMissingAssetsQuantity below uses the same scheme.
        /// </summary>
        private static int GetExpectedQuantity(ICustomerAuditLineItemAsset[] lineItemAssets)
        {
            var uniqueAssetQuantity = lineItemAssets.OfType<CustomerAuditLineItemUniqueAsset>().Count(a => a.IsExpected);
            var noScanQuantity = lineItemAssets.OfType<CustomerAuditLineItemNotScannedAsset>().Sum(nsa => nsa.ExpectedQuantity);
            return uniqueAssetQuantity + noScanQuantity;
        }

        private static int GetMissingAssetsQuantity(ICustomerAuditLineItemAsset[] lineItemAssets)
        {
            var uniqueAssetQuantity = lineItemAssets.OfType<CustomerAuditLineItemUniqueAsset>().Count(a => a.IsMissing);
            var noScanQuantity = lineItemAssets.OfType<CustomerAuditLineItemNotScannedAsset>().Sum(nsa => nsa.MissingQuantity);
            return uniqueAssetQuantity + noScanQuantity;
        }

        /// <summary>
        /// "Previously found" means found but not on the current action. With none the note is
        /// null. Examples: 3 found and no surprise finds give the plain note with 3. One found that
        /// is a surprise find gives the one-only note. 2 found, both surprise, give the
        /// all-surprise note with 2. 4 found with 1 surprise give the one-surprise note with 4. 4
        /// found with 2 surprise give the note with 4 and 2.
        /// </summary>
        private static string GetFoundAssetsNote(ICustomerAuditLineItemAsset[] lineItemAssets)
        {
            var previouslyFoundAssets = lineItemAssets
                .Where(a => a.IsFound)
                .ToArray()
                .Where(a => !a.IsOnAction)
                .ToArray();

            var previouslyFoundCount = previouslyFoundAssets.Count();
            if (previouslyFoundCount == 0)
                return null;

            var surpriseFindsCount = previouslyFoundAssets.Count(a => a.IsSurpriseFind);

            if (surpriseFindsCount == 0)
                return LocalizableStrings.PreviouslyFoundAssetsNoteX0.FormatUsing(previouslyFoundCount.ToCultureString());

            if (surpriseFindsCount == previouslyFoundCount)
            {
                return surpriseFindsCount == 1
                    ? LocalizableStrings.PreviouslyFoundAssetsNoteOneSurpriseFindOnly
                    : LocalizableStrings.PreviouslyFoundAssetsNoteAllSurpriseFindsX0.FormatUsing(surpriseFindsCount.ToCultureString());
            }

            return surpriseFindsCount == 1
                ? LocalizableStrings.PreviouslyFoundAssetsNoteWithOneSurpriseFindX0.FormatUsing(previouslyFoundCount.ToCultureString())
                : LocalizableStrings.PreviouslyFoundAssetsNoteWithSurpriseFindsX0X1.FormatUsing(previouslyFoundCount.ToCultureString(), surpriseFindsCount.ToCultureString());
        }

        /// <summary>
        /// Not-scanned rows come first in their original order, followed by unique rows sorted by
        /// track number and then cross-reference. An empty filtered list yields a single
        /// placeholder row for the current mode, so the list is never empty.
        /// </summary>
        private List<ICustomerAuditLineItemAsset> GetLineItemAssetsToDisplay(IEnumerable<ICustomerAuditLineItemAsset> lineItemAssets)
        {
            var filteredAssets = lineItemAssets
                .Where(a => a.ShouldDisplayFor(assetListMode))
                .ToArray();

            if (filteredAssets.Any())
            {
                var assets = filteredAssets.OfType<CustomerAuditLineItemUniqueAsset>()
                    .OrderBy(a => a.TrackNum)
                    .ThenBy(a => a.CrossRef)
                    .Cast<ICustomerAuditLineItemAsset>()
                    .ToList();
                assets.InsertRange(0, filteredAssets.OfType<CustomerAuditLineItemNotScannedAsset>());
                return assets;
            }

            return new List<ICustomerAuditLineItemAsset> { CustomerAuditLineItemAssetPlaceholder.For(assetListMode) };
        }

        private void Done()
        {
            // The selection is cleared before the modal is dismissed.
            DeselectAllAssets();
            Adapter.CancelAndDismiss();
        }
    }
}
