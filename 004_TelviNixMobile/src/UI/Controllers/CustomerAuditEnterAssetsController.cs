/*
 * Customer audit variant of the asset entry screen, whose only added gate before the next step is
 * a check for stale audit data. When offline, an error is shown and the step is blocked. A
 * successful metadata refresh lets the step proceed. A timed-out refresh asks the user whether to
 * continue anyway, and any other failure blocks.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CustomerAuditEnterAssetsController : BaseAuditEnterAssetsController
    {
        private readonly INetworkStatusProvider networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        
        public CustomerAuditEnterAssetsController(IBaseAuditEnterAssetsAdapter adapter) : base(adapter){}

        /// <summary>
        /// Declared new, so it hides the base Create and builds this audit-specific controller.
        /// </summary>
        public new static void Create(IBaseAuditEnterAssetsAdapter adapter)
        {
            new CustomerAuditEnterAssetsController(adapter);
        }

        protected override string UnrecognizedProductCodeWarningMessage => LocalizableStrings.UnrecognizedProductCodeWarningMessage;

        /// <summary>
        /// Returns true only after a successful refresh or when the user confirms continuing after
        /// a timeout.
        /// </summary>
        private async Task<bool> CheckForStaleAuditData()
        {
            if (networkStatusProvider.IsOffline)
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.CannotCheckForStaleDataMessage,
                    LocalizableStrings.NetworkUnavailableTitle);
                return false;
            }

            var action = Action.CastAs<CustomerAuditAction>();

            if (await action.RefreshAuditStatusMetaData(Adapter))
                return true;
            
            // Only a timeout offers the choice to continue; any other failed refresh returns false
            // without a prompt.
            if (action.AuditStatusTimedOut)
            {
                return await Adapter.ConfirmAsync(LocalizableStrings.ConfirmContinueWithoutLatestAuditDataTitle,
                    LocalizableStrings.ConfirmContinueWithoutLatestAuditDataMessage,
                    LocalizableStrings.ConfirmContinueWithoutLatestAuditDataYesButton, LocalizableStrings.No);
            }

            return false;
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            return await CheckForStaleAuditData();
        }
    }
}
