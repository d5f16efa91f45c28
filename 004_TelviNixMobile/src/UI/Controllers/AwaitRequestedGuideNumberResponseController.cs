using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	/// <summary>
	/// Waits for the guide number requested for the delivery's returned assets (the step before,
	/// RequestGuideNumberForReturnedAssetsController): asks the server on opening and each time the
	/// screen's timer fires, until it answers. The guide number, or the contingency number that the
	/// driver enters where the server asks for one (or at any time, as while the server is out of
	/// reach), is kept in the delivery's form fields, which its record and receipt carry; with either
	/// the delivery goes on.
	/// </summary>
	public class AwaitRequestedGuideNumberResponseController : BaseActionController<IAwaitRequestedGuideNumberResponseAdapter, DeliveryAction, AwaitRequestedGuideNumberResponseController>
	{
		/// <summary>
		/// How often the screen's timer fires.
		/// </summary>
		public static readonly TimeSpan PollingInterval = TimeSpan.FromSeconds(30);

		private readonly GuideNumberCriteria guideNumberCriteria;
		private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
		private GuideNumberRequestResponse response;

		public AwaitRequestedGuideNumberResponseController(IAwaitRequestedGuideNumberResponseAdapter adapter) : base(adapter)
		{
			guideNumberCriteria = GuideNumberCriteria.ForDeliveryAction(Action);
		}

		private string GuideNumber => Action.GetDynamicFormFieldValue(FormFieldIds.ReturnedAssetsElectronicGuideNumber);

		private string ContingencyNumber => Action.GetDynamicFormFieldValue(FormFieldIds.ReturnedAssetsContingencyNumber);

		/// <summary>
		/// Until the server answers, a guide number kept before is not taken as the answer.
		/// </summary>
		private bool Waiting => response?.IsRequestFulfilled != true;

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			Adapter.Subtitle = guideNumberCriteria.UncoveredAssetCount == 1
				? LocalizableStrings.GuideNumberRequiredForOneAsset
				: LocalizableStrings.GuideNumberRequiredForMultipleAssetsX0.FormatUsing(guideNumberCriteria.UncoveredAssetCount);
			Adapter.OnTimerElapsed = CheckForGuideNumber;
			Adapter.EnterEditContingencyNumber = EnterEditContingencyNumber;
			// A failed request is sent again from the request step.
			Adapter.AddConditionalMenuItem(new ConditionalMenuItem
			{
				Label = LocalizableStrings.Retry,
				MenuAction = RequestAgain,
				ShouldEnableMenuItem = () => response?.ResponseType == GuideNumberResponseType.RequestFailed
			});

			await CheckForGuideNumber();
		}

		private async Task CheckForGuideNumber()
		{
			// Once answered, the timer's later ticks ask no more. The answer is for the returned assets
			// as they are now: it replaces a guide number kept for them before they changed.
			if (Waiting)
			{
				var result = await new ElectronicGuideNumbersService().GetGuideNumberRequestResponse(guideNumberCriteria);
				if (!result.IsInvalid)
				{
					response = result.Data;
					Adapter.LastChecked = DateTime.Now.ToLongTimeString();
					if (response.IsRequestFulfilled)
					{
						Action.SetDynamicFormFieldAndValue(FormFieldIds.ReturnedAssetsElectronicGuideNumber, response.GuideNumber);
					}
				}
			}

			Adapter.NextCheck = Waiting ? DateTime.Now.Add(PollingInterval).ToLongTimeString() : null;
			Adapter.Instructions = Waiting ? LocalizableStrings.PleaseWait : response.ResponseType switch
			{
				GuideNumberResponseType.RequestFailed => LocalizableStrings.InvalidResponseRequestingElectronicGuideNumber,
				GuideNumberResponseType.Contingency => LocalizableStrings.ContingencyNumberNeededInstructions,
				_ => null
			};
			ShowResult();
		}

		/// <summary>
		/// The name of a kind of guide number, by its place in display order as the receipt takes
		/// them: 0 the shipped assets', 1 the returned assets', 2 the contingency number.
		/// </summary>
		private static string KindName(int place) =>
			IoC.Resolve<IElectronicGuideNumberTypeRepository>().GetAllAsMap().Values.OrderBy(t => t.DisplayIndex).ElementAtOrDefault(place)?.ClientGivenName;

		/// <summary>
		/// Shows the guide number, else the contingency number, under the name of its kind.
		/// </summary>
		private void ShowResult()
		{
			var guideNumberReceived = !Waiting && GuideNumber.HasValue();
			if (guideNumberReceived)
			{
				Adapter.ShowGuideNumberResult(KindName(1), GuideNumber);
			}
			else if (ContingencyNumber.HasValue())
			{
				Adapter.ShowGuideNumberResult(KindName(2), ContingencyNumber);
			}
			else
			{
				Adapter.HideGuideNumberResult();
			}

			Adapter.CanContinue = guideNumberReceived || ContingencyNumber.HasValue();
		}

		private async Task EnterEditContingencyNumber()
		{
			var contingencyNumber = await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.EnterText, new EnterTextOptions
			{
				Title = KindName(2),
				Instructions = LocalizableStrings.ContingencyNumberNeededInstructions,
				InitialValue = ContingencyNumber
			}, skipParentRefresh: true);

			// Cancelled, the contingency number stays as it was.
			if (contingencyNumber != null)
			{
				Action.SetDynamicFormFieldAndValue(FormFieldIds.ReturnedAssetsContingencyNumber, contingencyNumber.Trim());
				ShowResult();
			}
		}

		private async void RequestAgain()
		{
			Action.GuideNumberRequests.RemoveAll(request => request.Criteria == guideNumberCriteria);
			await Previous();
		}
	}
}
