using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Enums;
using System.Linq;
using TelviNix.Mobile.Extensions;


// This controller allows the user to request a GN for assets that have already been returned, either before or after
// scanning.  It is useful for those cases where the user is unable to print a device GN at the time that it is
// delivered back to them.

namespace TelviNix.Mobile.UI.Controllers
{
	public class RequestGuideNumberForReturnedAssetsController : BaseActionController<IRequestGuideNumberForReturnedAssetsAdapter, DeliveryAction, RequestGuideNumberForReturnedAssetsController>
	{
		private readonly GuideNumberCriteria guideNumberCriteria;
		private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();
		private readonly INetworkStatusProvider networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();

		public RequestGuideNumberForReturnedAssetsController(IRequestGuideNumberForReturnedAssetsAdapter adapter) : base(adapter)
		{
			guideNumberCriteria = GuideNumberCriteria.ForDeliveryAction(Action);
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			// Criteria are compared with ==, so a request recorded earlier for equal criteria lets
			// this step skip itself without asking the server again.
			if (Action.GuideNumberRequests.Any(req => req.Criteria == guideNumberCriteria))
			{
				// Since we already have a GN request for these assets, we can disregard this step
				// and move on to the next one.
				await Next();
			}

			Adapter.Instructions = guideNumberCriteria.UncoveredAssetCount == 1
				? LocalizableStrings.GuideNumberRequiredForOneAsset
				: LocalizableStrings.GuideNumberRequiredForMultipleAssetsX0.FormatUsing(guideNumberCriteria.UncoveredAssetCount);
			Adapter.RequestGuideNumber = RequestGuideNumber;
			// Continuing stays disabled here; the step only moves on through Next after a
			// successful request.
			Adapter.CanContinue = false;
		}

		protected override async Task<bool> ValidateNextAsync()
		{
			await base.ValidateNextAsync();

			// Moving forward is refused while offline, with an error shown instead.
			if (networkStatusProvider.IsOffline)
			{
				await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkConnectionRequiredToRequestElectronicGuideNumbers,
					LocalizableStrings.CannotRequestElectronicGuideNumbers);

				return false;
			}

			return true;
		}

		private async Task RequestGuideNumber()
		{
			// The button handler repeats the InitializeAsync check so a second tap, or a tap after
			// a successful request, never sends a duplicate request for the same criteria.
			if (Action.GuideNumberRequests.Any(req => req.Criteria == guideNumberCriteria))
			{
				// we already have a guide number request for the current criteria
				return;
			}

			if (await TryRequestGuideNumberForReturnedAssets())
			{
				await Next();
			}
		}

		private async Task<bool> TryRequestGuideNumberForReturnedAssets()
		{
			ApiResponse response = null;

			try
			{
				await Adapter.ShowProgressIndicatorFor(
					async () => response = await new ElectronicGuideNumbersService().RequestGuideNumberForReturnedAssets(guideNumberCriteria),
					message: LocalizableStrings.SendingRequestProgressIndicatorMessage);
			}
			catch (Exception e)
			{
				await ShowErrorFor(e);
				// Exceptions and invalid responses both end in false, so the user stays on this
				// step and can retry.
				return false;
			}

			// A null response, left when the progress call returns without assigning it, is
			// handled the same as an invalid one, so the step only advances after a valid reply.
			if (response?.IsInvalid ?? true)
			{
				// Not having a GN isn't the end of the world - return a warning
				// and requesting a GN here will be excluded in the final business transaction.
				var error = response?.ServerErrorOr(null) ??
							LocalizableStrings.InvalidResponseRequestingElectronicGuideNumber;
				await ShowErrorFor(error);

				return false;
			}

			// Recording the request before returning true is what makes the duplicate checks in
			// InitializeAsync and RequestGuideNumber skip this step on later visits.
			Action.GuideNumberRequests.Add(new GuideNumberRequest
			{
				Criteria = guideNumberCriteria
			});
			return true;
		}

		private async Task ShowErrorFor(string errorMessage)
		{
			// Message errors are wrapped in an exception so both error paths are tracked and shown
			// the same way.
			await ShowErrorFor(new Exception(errorMessage));
		}

		private async Task ShowErrorFor(Exception exception)
		{
			eventTracker.TrackException(exception);

			Adapter.PlaySound(Sound.OperationFailed);
			await Adapter.ShowErrorMessageAsync(LocalizableStrings.OtherRequestErrorMessage);
		}

		// Overrides from BaseController

		protected override Task OnNetworkConnected()
		{
			Adapter.CanRequestGuideNumber = true;

			return base.OnNetworkConnected();
		}

		protected override Task OnNetworkDisconnected()
		{
			Adapter.CanRequestGuideNumber = false;

			return base.OnNetworkDisconnected();
		}
	}
}
