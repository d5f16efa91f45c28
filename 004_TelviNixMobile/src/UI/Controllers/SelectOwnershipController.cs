/*
 * Lets the user choose an ownership for the current action, stored as Ownership action data.
 * Action options can limit the list to given ownership ids and to one ownership type. Validation
 * drops a stored ownership of another type, and Refresh repeats that check. When the action asks
 * for it, Next also checks serial number rules for the chosen ownership and the action's product
 * code, and may remove assets that have no serial number.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectOwnershipController : BaseActionController<ISelectOwnershipAdapter, IAction, SelectOwnershipController>
    {
        private readonly CollectSerialNumberRuleRepository collectSerialNumberRuleRepository;
        private SearchableListComponentController searchableListComponent;
        /// <summary>
        /// Null when no type filter applies.
        /// </summary>
        private OwnershipTypes? ownershipTypeFilter;

        public SelectOwnershipController(ISelectOwnershipAdapter adapter) : base(adapter)
        {
            collectSerialNumberRuleRepository = IoC.Resolve<CollectSerialNumberRuleRepository>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            var ownershipFilter = Action.GetOption<string>(ActionOptions.OwnershipFilter);

            // A pipe-separated id list, e.g. "3|7" gives 3 and 7; with no option the ids are null.
            IEnumerable<int> ownershipIds = ownershipFilter?.Split('|').Select(int.Parse);
            string ownershipTypeString = Action.GetOption<string>(ActionOptions.OwnershipTypeFilter);
            // Parsing ignores case; a missing or unknown type name leaves no type filter.
            ownershipTypeFilter = Enum.TryParse(ownershipTypeString, true, out OwnershipTypes ownershipType)
                ? ownershipType
                : null;
            
            searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, SearchOptions.Ownerships(ownershipIds, ownershipTypeFilter));
            await searchableListComponent.Initialize(ItemSelected, selectedItemId: Action.GetActionData<Ownership>(ActionDataType.Ownership)?.Id);

            Validate();

            await this.InitializeVoiceEntryAsync<ISelectOwnershipAdapter>(Adapter);
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            Validate();
        }

        private void Validate()
        {
            Ownership ownershipType = Action.GetActionData<Ownership>(ActionDataType.Ownership);
            // Stored data from an earlier pass may not fit the current type filter, so it is
            // cleared rather than kept.
            if (ownershipType != null && ownershipTypeFilter.HasValue && ownershipType.OwnershipTypeId != ownershipTypeFilter.Value)
            {
                Action.SetActionData<Ownership>(ActionDataType.Ownership, null);
                ownershipType = null;
            }
            
            // An ownership counts only when its Id is -1 or higher.
            Adapter.CanContinue = ownershipType != null && ownershipType.Id >= -1;
        }

        private void ItemSelected(SearchItem item)
        {
            var ownership = item?.RawObject?.CastAs<Ownership>();
            Action.SetActionData(ActionDataType.Ownership, ownership);
            Validate();
            SaveCrashRecovery();
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // The serial check runs only when the action option is true; otherwise Next proceeds.
            return !Action.GetOption<bool>("ValidateCollectSerialNumberRules") || await ValidateCollectSerialNumberRules();
        }

        private async Task<bool> ValidateCollectSerialNumberRules()
        {
            Ownership o = Action.GetActionData<Ownership>(ActionDataType.Ownership);
            if (o == null)
            {
                return false;
            }

            ProductCode pc = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);

            // The rule is looked up by the product code's asset type and the ownership Id.
            var serialRequired = collectSerialNumberRuleRepository.IsSerialNumberRequiredFor(pc.AssetTypeId, o.Id);
            // True when at least one asset has no serial number.
            var noSerial = Action.Assets != null && Action.Assets.Any(a => a.SerialNumber.DoesNotHaveValue());

            if (serialRequired && noSerial)
            {
                var result = await Adapter.ConfirmAsync(LocalizableStrings.SerialRequiredTitle, LocalizableStrings.SerialRequiredMessage, LocalizableStrings.Yes, LocalizableStrings.No);

                // Answering yes keeps only assets with serial numbers and continues; no keeps
                // every asset and stays on this screen.
                if (result)
                {
                    Action.SetAssets(Action.Assets.Where(a => a.SerialNumber.HasValue()));
                }

                return result;
            }

            return true;
        }
    }
}
