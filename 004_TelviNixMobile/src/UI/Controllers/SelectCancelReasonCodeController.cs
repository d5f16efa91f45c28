/*
 * Modal picker for an order cancellation reason. Reason codes from the repository are shown sorted
 * by code, and a pick is written into the shared options object; Done returns that code. Done is
 * enabled only when a code is chosen and the device is online, and the network callbacks keep it
 * in step with connectivity.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectCancelReasonCodeController
        : BaseModalController<Adapters.ISelectCancelReasonCodeAdapter, SelectCancelReasonCodeController>
    {
        private readonly OrderCancellationReasonCodeRepository orderCancellationReasonCodeRepository;
        private readonly CancelReasonCodeOptions options;

        public SelectCancelReasonCodeController(
            Adapters.ISelectCancelReasonCodeAdapter adapter, 
            CancelReasonCodeOptions options) : base(adapter)
        {
            this.orderCancellationReasonCodeRepository = IoC.Resolve<OrderCancellationReasonCodeRepository>();
            this.options = options;
        }

        public static void Create(
            Adapters.ISelectCancelReasonCodeAdapter adapter,
            CancelReasonCodeOptions options)
        {
            // Constructs the controller directly and does not return it.
            new SelectCancelReasonCodeController(adapter, options);
        }

        protected override Task OnNetworkConnected()
        {
            // Reconnecting re-enables Done only if a code was already chosen.
            Adapter.EnableDone = options.ReasonCode != null;
            return base.OnNetworkConnected();
        }

        protected override Task OnNetworkDisconnected()
        {
            Adapter.EnableDone = false;
            return base.OnNetworkDisconnected();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectReasonCode;
            Adapter.OnReasonCodeSelected = OnReasonCodeSelected;

            Adapter.Cancel = Cancel;
            Adapter.Done = Done;
            
            // Done starts disabled even when options.ReasonCode is preset. It turns on after a
            // pick made while online, or on a later network-connected event.
            Adapter.EnableDone = false;

            var reasonCodes = orderCancellationReasonCodeRepository
                .GetAll()
                .OrderBy(rc => rc.Code)
                .ToList();

            Adapter.ReasonCodes = reasonCodes;
            Adapter.SelectedReasonCode = options.ReasonCode;
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }

        private void OnReasonCodeSelected(OrderCancellationReasonCode reasonCode)
        {
            // A null pick is ignored, so the last chosen code stays in options.
            if (reasonCode == null)
                return;

            // Written into the caller's options object rather than a field of this controller.
            options.ReasonCode = reasonCode;
            Adapter.EnableDone = IsOnline();
        }

        private void Done()
        {
            // Dismisses only when a code is set; otherwise the tap does nothing.
            if (options.ReasonCode != null)
                Adapter.SuccessAndDismiss(options.ReasonCode);
        }
    }
}
