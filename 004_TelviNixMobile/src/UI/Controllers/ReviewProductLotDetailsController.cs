/*
 * Shows the product lot selected in the close-lot action and closes it through the fills service
 * when the user moves on. Initialization copies the lot's fields to the adapter, and network
 * events switch Continue off and back on. ValidateNextAsync performs the close and returns true
 * only when both the call and its result report success.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Extensions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewProductLotDetailsController : BaseActionController<IReviewProductLotDetailsAdapter, CloseProductLotAction, ReviewProductLotDetailsController>
    {
        private readonly FillsService fillsService;
        private readonly INetworkStatusProvider networkStatusProvider;

        public ReviewProductLotDetailsController(IReviewProductLotDetailsAdapter adapter) : base(adapter)
        {
            fillsService = IoC.Resolve<FillsService>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            var productLot = Action.SelectedProductLot;
            // A lot that cannot be closed disables Continue and shows a warning, while a closable
            // lot clears the warning with null.
            Adapter.CanContinue = productLot.CanBeClosed;
            Adapter.WarningMessage = productLot.CanBeClosed ? null : LocalizableStrings.CannotCloseProductLotMessage;
            Adapter.LotNumber = productLot.LotNumber;
            Adapter.AssetFamily = productLot.AssetFamilyName;
            Adapter.DateOpened = productLot.DateOpened.ToLongDateString();
            Adapter.CreatedByUser = productLot.CreatedByUser;
            Adapter.RampLots = productLot.RampLots.OrderBy(lot => lot.LotNumber).ToList();
        }

        protected override Task OnNetworkConnected()
        {
            // Reconnecting re-enables Continue only when the lot itself can be closed, so a
            // network change never overrides the CanBeClosed rule.
            Adapter.CanContinue = Action.SelectedProductLot.CanBeClosed;
            return base.OnNetworkConnected();
        }

        protected override Task OnNetworkDisconnected()
        {
            // Closing needs the server, so Continue is disabled whenever the network drops.
            Adapter.CanContinue = false;
            return base.OnNetworkDisconnected();
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // Offline is checked again here because the connection can drop after the button state
            // was set, and returning false keeps the user on this screen.
            if (networkStatusProvider.IsOffline)
            {
                await ((IAdapter)Adapter).ShowErrorMessageAsync(LocalizableStrings.NetworkConnectionRequired, null);
                return false;
            }

            // The response is assigned inside the progress-indicator callback, so it is read only
            // after ShowProgressIndicatorFor has been awaited.
            ApiResponse<SuccessFailureResult> response = null;
            await ((IAdapter)Adapter).ShowProgressIndicatorFor(async () =>
            {
                response = await fillsService.CloseProductLot(Action.SelectedProductLot.LotNumber);
            }, null, null, null, LocalizableStrings.ClosingProductLotProgressIndicatorMessage);

            // A failed close returns false after the error is shown, so the user stays here.
            if (response.IsInvalid || !response.Data.IsValid)
            {
                Adapter.PlaySound(Sound.OperationFailed);
                await ((IAdapter)Adapter).ShowErrorMessageAsync(LocalizableStrings.MessageUnableToCloseLot, LocalizableStrings.TitleUnableToCloseLot);
                return false;
            }

            // The success sound and toast come before true is returned, so they appear as
            // navigation proceeds.
            Adapter.PlaySound(Sound.OperationCompleted);
            Adapter.ShowToast(LocalizableStrings.ProductLotClosed);

            return true;
        }
    }
}
