/*
 * Step of an action that has the user pick a reason from the custom asset info options whose type
 * id the action supplies. The pick is stored as the action's reason code. Continuing is blocked
 * until a pick is made, and then also needs a Yes answer in a confirmation dialog.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectCustomAssetInfoTypeOptionController<T> : BaseActionController<ISelectCustomAssetInfoTypeOptionAdapter, T, SelectCustomAssetInfoTypeOptionController<T>> 
        where T : class, IAction, IActionWithReasonCode
    {
        private SearchableRowComponentController<CustomAssetInfoOption> customerSearchRow;
        private readonly CustomAssetInfoOptionsRepository repository;

        public SelectCustomAssetInfoTypeOptionController(ISelectCustomAssetInfoTypeOptionAdapter adapter) : base(adapter)
        {
            repository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
            // Set in the constructor so continuing is blocked before any option is picked.
            Adapter.CanContinue = false;
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // Returns the user's answer, so No keeps the step from advancing. The dialog uses the
            // action's name as its title.
            return await Adapter.ConfirmAsync(Action.ActionName, LocalizableStrings.RemoveFromLotConfirmationInstructions, LocalizableStrings.Yes, LocalizableStrings.No);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            
            customerSearchRow = new SearchableRowComponentController<CustomAssetInfoOption>(Adapter.ReasonRow, Adapter, 
                    new Options.SearchOptions
                    {
                        Label = LocalizableStrings.Reason,
                        SearchPlaceholder = LocalizableStrings.PlaceholderSearchReasonCodes,
                        NoDataMessage = LocalizableStrings.NoSearchDataMessage,
                        SearchType = Options.SearchType.CustomList,
                        Items = repository.GetOptionsByTypeId(Action.CustomAssetInfoOptionsTypeId).Cast<ISelectableItem>().ToList(),
                        Required = true
                    }, new SearchableRowConfig<CustomAssetInfoOption>
                    {
                        SelectedAction = (o, keyedIn) =>
                        {
                            Action.ReasonCode = o;
                            Adapter.CanContinue = true;
                        }
                    }
                );

            customerSearchRow.Initialize();

        }
    }
}
