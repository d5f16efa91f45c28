/*
 * Shows the open product lots at the user's working location and records which one the user picks
 * on the close-lot action. Lots are fetched from the server once and cached on the action, so
 * later initialisations and reconnects skip the fetch. The fetch needs a working location and a
 * network connection. Continuing needs both a selected lot and a live connection, so network
 * events reevaluate the continue state.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectProductLotController : BaseActionController<ISelectProductLotAdapter, CloseProductLotAction, SelectProductLotController>
    {
        private readonly ConfigRepository configRepository;
        private readonly FillsService fillsService;
        private readonly INetworkStatusProvider networkStatusProvider;

        public SelectProductLotController(ISelectProductLotAdapter adapter)
            : base(adapter)
        {
            configRepository = IoC.Resolve<ConfigRepository>();
            fillsService = IoC.Resolve<FillsService>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        protected override async Task InitializeAsync()
        {
            await LoadEligibleProductLots();
            // Newest-opened lots are listed first.
            Adapter.ProductLots = Action.EligibleProductLots.OrderByDescending(lot => lot.DateOpened).ToList();
            Adapter.SelectedProductLot = Action.SelectedProductLot;
            Adapter.ProductLotSelected = ProductLotSelected;
            ReevaluateCanContinue();
            await base.InitializeAsync();
        }

        /// <summary>
        /// A reconnect retries the fetch that may have failed while offline, then rebinds the list
        /// and the previous selection.
        /// </summary>
        protected override async Task OnNetworkConnected()
        {
            await LoadEligibleProductLots();
            Adapter.ProductLots = Action.EligibleProductLots.OrderByDescending(lot => lot.DateOpened).ToList();
            Adapter.SelectedProductLot = Action.SelectedProductLot;
            Adapter.CanContinue = CanContinue;
            await base.OnNetworkConnected();
        }

        protected override Task OnNetworkDisconnected()
        {
            Adapter.CanContinue = CanContinue;
            return base.OnNetworkDisconnected();
        }

        private async Task LoadEligibleProductLots()
        {
            // Lots already cached on the action skip the fetch, including the one triggered by a
            // reconnect.
            if (Action.EligibleProductLots.Any()) return;
            var workingLocationId = configRepository.GetUserDetails().WorkingLocationId;
            if (!workingLocationId.HasValue)
            {
                // With no working location, no fetch is made and the list stays empty.
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.WorkingLocationIsRequiredMessage, LocalizableStrings.ProductLotRetrievalTitle);
                return;
            }
            if (networkStatusProvider.IsOffline)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkConnectionRequired);
                return;
            }
            // Assigned inside the progress-indicator callback and read after it completes.
            ApiResponse<List<ProductLotInfo>> response = null;
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                response = await fillsService.GetOpenProductLots(workingLocationId.Value);
            }, message: LocalizableStrings.RetrievingProductLots);

            if (response.IsInvalid)
            {
                // Shows the server's own error text when it sent one, otherwise a generic server
                // error.
                await Adapter.ShowErrorMessageAsync(response.ServerErrorOr(LocalizableStrings.ServerErrorMessage), LocalizableStrings.ProductLotRetrievalTitle);
                return;
            }
            // Caching on the action is what lets the check at the top skip later fetches.
            Action.EligibleProductLots = response.Data;
        }

        private void ProductLotSelected(ProductLotInfo selectedProductLot)
        {
            Action.SelectedProductLot = selectedProductLot;
            ReevaluateCanContinue();
        }

        protected override async Task RefreshAsync()
        {
            ReevaluateCanContinue();
            await base.RefreshAsync();
        }

        private void ReevaluateCanContinue() => Adapter.CanContinue = CanContinue;

        /// <summary>
        /// Being offline blocks continuing even after a lot is chosen.
        /// </summary>
        private bool CanContinue => Action.SelectedProductLot is not null && networkStatusProvider.IsOnline;
    }
}
