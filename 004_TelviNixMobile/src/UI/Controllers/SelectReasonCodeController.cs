/*
 * Presents the reason codes of the configured type as a modal list and returns the one the user
 * picks. The options give the type to list and the code to preselect. Picking a code closes the
 * modal with that code; Cancel closes it without one.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectReasonCodeController : BaseModalController<ISelectReasonCodeAdapter, SelectReasonCodeController>
    {
        private readonly DifferenceReasonCodeRepository reasonCodeRepository;
        private readonly ReasonCodeOptions options;

        public SelectReasonCodeController(ISelectReasonCodeAdapter adapter, ReasonCodeOptions options)
            : base(adapter)
        {
            reasonCodeRepository = IoC.Resolve<DifferenceReasonCodeRepository>();
            this.options = options;
        }
        
        /// <summary>
        /// Builds a controller for the given adapter and options and returns nothing.
        /// </summary>
        public static void Create(ISelectReasonCodeAdapter adapter, ReasonCodeOptions options) 
            => new SelectReasonCodeController(adapter, options);

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectReasonCode;
            Adapter.OnReasonCodeSelected = OnReasonCodeSelected;
            Adapter.Cancel = Cancel;
            var reasonCodes = reasonCodeRepository.GetAllForType(options.ReasonCodeType)
                .OrderBy(rc => rc.Code).ToList();
            Adapter.ReasonCodes = reasonCodes;
            Adapter.SelectedReasonCode = options.ReasonCode;
        }

        private void Cancel() => Adapter.CancelAndDismiss();

        private void OnReasonCodeSelected(DifferenceReasonCode reasonCode)
        {
            // A null selection is ignored and the modal stays open.
            if (reasonCode is null) return;
            Adapter.SuccessAndDismiss(reasonCode);
        }
    }
}
