/*
 * Controls the receipt step of an action that supports thermal printing. It blocks going back
 * after printing when the config forbids it, sets up email receipt inputs when the action supports
 * and enables them, checks the receipt email on Next, and can store a truck manifest transfer
 * request. Default addresses come from the stored holder record, optionally merged with the
 * holder's mandatory address, and are kept as a list. The additional-address input shows only
 * entries not in that list, and edits are merged with the adapter's send-to address into the
 * action's ReceiptEmail. It also provides ZPL preview data from the action's Zebra print jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.Core;

namespace TelviNix.Mobile.UI.Controllers
{
	public class PublishEmailReceiptController : BaseActionController<IPublishEmailReceiptAdapter, IActionSupportsThermalPrinting, PublishEmailReceiptController>, IZplPreviewSource
	{
		#region Properties

		private readonly DeviceConfig deviceConfig;
		private readonly HolderRepository holderRepository;
		private readonly IPreferencesManager preferencesManager;
		/// <summary>
		/// When true, ValidateNext blocks Next with the delivery counter warning before any email
		/// check.
		/// </summary>
		private bool deliveryCounterRetrievalFailed;
		/// <summary>
		/// The parsed default addresses. The DefaultEmailAddresses property reads and writes them
		/// as one ';'-joined string.
		/// </summary>
		private IEnumerable<string> defaultEmailAddressList;
		private ChooseReceiptPrinterComponentController choosePrinterController;
		private readonly AppData appData;
		private readonly IEventTracker eventTracker;
		#endregion

		#region Constructors

		public PublishEmailReceiptController(IPublishEmailReceiptAdapter adapter) : base(adapter)
		{
			deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
			holderRepository = IoC.Resolve<HolderRepository>();
			preferencesManager = IoC.Resolve<IPreferencesManager>();
			eventTracker = IoC.Resolve<IEventTracker>();
			appData = IoC.Resolve<AppData>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Looks up the stored holder that matches the example. The result is null when either the
		/// example or the match is missing.
		/// </summary>
		private string GetDefaultEmailAddress(Holder exampleHolder)
		{
			if (exampleHolder == null)
				return null;

			var actualHolder = holderRepository.GetByExample(exampleHolder);

			return actualHolder?.DeliveryReceiptEmailAddress;
		}

		/// <summary>
		/// Factory method for mocking
		/// </summary>
		public static PublishEmailReceiptController Create(IPublishEmailReceiptAdapter adapter) =>
			(PublishEmailReceiptController)Activator.CreateInstance(typeof(PublishEmailReceiptController), adapter);

		#endregion

		#region Overrides of BaseControllerForAdapter<IPublishEmailReceiptAdapter>

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			SetGoBackBehavior();
			if (Action is IActionSupportsDocumentEmail actionSupportsEmailAction && actionSupportsEmailAction.IsEmailReceiptEnabled)
			{
				ConfigureEmailControls(actionSupportsEmailAction);
			}
		}

		private void ConfigureEmailControls(IActionSupportsDocumentEmail emailAction)
		{
			Adapter.ShowEmailControls = true;

			//If the action has restarted, then re-retrieve the default holder email address
			//Else, the default holder email wont change in the device till the app gets killed
			if (Action.SaveStateIfChanged(ActionDataType.Holder.Key))
				emailAction.ReceiptEmail = null;

			DefaultEmailAddresses = GetDefaultEmailAddress(emailAction.Holder);
			Adapter.MandatoryReceiptEmailAddress = emailAction.Holder?.MandatoryReceiptEmailAddress;

			if (!deviceConfig.AllowUsersToUnselectDeliveryReceiptEmails)
			{
				// The mandatory address joins the defaults, ignoring case: "a@x;b@x" with
				// mandatory "B@x" stays "a@x;b@x".
				DefaultEmailAddresses = CombineEmailAddresses(DefaultEmailAddresses, emailAction.Holder?.MandatoryReceiptEmailAddress);
			}

			Adapter.DefaultEmailAddress = DefaultEmailAddresses;

			Adapter.ShowDefaultEmailAddress = DefaultEmailAddresses.HasValue();

			Adapter.DefaultEmailReceiptLabel = LocalizableStrings.DefaultEmailReceiptTo;

			// The input starts with the saved receipt emails minus the defaults, and every edit
			// goes to OnEmailChanged.
			Adapter.AdditionalEmailAddress = new Input<string>(GetAdditionalEmailAddresses(emailAction.ReceiptEmail), val => OnEmailChanged(val, emailAction));
			Adapter.AdditionalEmailMaxLength = MaxLengths.Email;

			Adapter.ShowAdditionalEmailAddress = AllowEmailingDeliveryReceiptCopies;
			Adapter.AdditionalEmailAddressLabel = LocalizableStrings.AdditionalEmailReceiptTo;

			// Warns only when there is no default address and copies cannot be added, because then
			// no recipient can exist.
			Adapter.WarningMessage = DefaultEmailAddresses.DoesNotHaveValue() && !AllowEmailingDeliveryReceiptCopies ? LocalizableStrings.ReceiptWillNotBeSent : string.Empty;
		}

		private void SetGoBackBehavior()
		{
			// A set PrintedDate marks the receipt as printed, which is what locks back navigation.
			if (Action.PrintedDate is not null && !deviceConfig.AllowBackNavigationAfterSignatureOrReceiptPrint)
				Adapter.GoBackErrorMessage = LocalizableStrings.UnableToGoBackAfterPrinting;
		}

		private bool AllowEmailingDeliveryReceiptCopies => deviceConfig.AllowEmailingDeliveryReceiptCopies;

		private string GetAdditionalEmailAddresses(string defaultEmail)
		{
			// Splits on both separators and removes duplicates case-sensitively, then drops
			// defaults ignoring case: "a@x;b@x" with default "A@x" gives "b@x".
			var emails = defaultEmail?.Split(',', ';').Distinct() ?? Array.Empty<string>();
			var filteredEmails = emails.Where(NotInDefaultEmailAddressList);

			return string.Join(";", filteredEmails);
		}

		private bool NotInDefaultEmailAddressList(string emailAddress)
		{
			// True when there is no default list, or when the list lacks the address ignoring
			// case.
			return defaultEmailAddressList?.Contains(emailAddress, StringComparer.OrdinalIgnoreCase) != true;
		}

		private static string CombineEmailAddresses(string emails, string additionalEmails)
		{
			// The empty pieces produced by null inputs or the joining ';' are removed by the
			// length filter below.
			var finalEmails = (emails ?? string.Empty) + ";" + (additionalEmails ?? string.Empty);

			var combinedEmails = string.Join(";",
				finalEmails.Replace(',', ';').Split(';')
					.Select(e => e.Trim()).Where(e => e.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase));

			return combinedEmails;
		}

		private string DefaultEmailAddresses
		{
			// Null for a missing or empty list. Otherwise the entries are joined with ';' and
			// trailing separators are trimmed.
			get => defaultEmailAddressList.HasItems() is not true ? (string)null : String.Join(";", defaultEmailAddressList).TrimEnd(',', ';');
			// A null value stores an empty list. Entries are trimmed, blanks are dropped and
			// duplicates are removed case-sensitively.
			set  => defaultEmailAddressList = value?.Replace(',', ';').Split(';')
				.Select(e => e.Trim()).Where(e => e.Length > 0).Distinct() ?? new List<string>();
		}

		private void OnEmailChanged(string value, IActionSupportsDocumentEmail action)
		{
			// Puts the adapter's send-to address first when it has one: send-to "a@x" and input
			// "b@x,a@x" give "a@x;b@x", and an empty input gives "a@x" after trimming.
			var emailing = Adapter.EmailAddressSendReceiptTo.HasValue() ? Adapter.EmailAddressSendReceiptTo + ";" + value : value;
			var emailsArray = emailing  .Replace(',', ';').Split(';').Distinct();
			action.ReceiptEmail = String.Join(";", emailsArray).TrimEnd(',', ';');
			Adapter.NextLabel = Action.LastViewMenuLabelIsSave ? LocalizableStrings.MenuSave : LocalizableStrings.MenuDone;
		}

		protected override bool ValidateNext()
		{
			// Checked first, so it blocks Next even for actions that need no email.
			if (deliveryCounterRetrievalFailed)
			{
				Adapter.WarningMessage = LocalizableStrings.FailedToGetNextDeliveryCounter;
				return false;
			}

			//We dont want to prevent users from going to next when the action doesn't support email receipts or they are disabled
			if (Action is not IActionSupportsDocumentEmail actionSupportsDocumentEmail || actionSupportsDocumentEmail.IsEmailReceiptDisabled)
			{
				Adapter.WarningMessage = null;
				return true;
			}

			// ValueOr falls back to the adapter's send-to address, the same value BeforeNextAsync
			// copies in when ReceiptEmail is empty.
			var statusEmail = actionSupportsDocumentEmail.ReceiptEmail.ValueOr(Adapter.EmailAddressSendReceiptTo);
			var isSatisfied = new ValidEmailSpecification().IsSatisfiedBy(statusEmail);

			if (isSatisfied)
			{
				Adapter.WarningMessage = null;
				return true;
			}

			// An empty ReceiptEmail gets the required message, and anything else that fails gets
			// the invalid-address message.
			Adapter.WarningMessage = actionSupportsDocumentEmail.ReceiptEmail.DoesNotHaveValue() ? LocalizableStrings.EmailIsRequired : LocalizableStrings.InvalidEmailAddress;
			return false;
		}

		protected override async Task BeforeNextAsync()
		{
			await base.BeforeNextAsync();

			// Fills an empty receipt email from the send-to address so the email is addressed.
			if (Action is IActionSupportsDocumentEmail { IsEmailReceiptEnabled: true } supportsDocEmailAction
				&& supportsDocEmailAction.ReceiptEmail.DoesNotHaveValue())
			{
				supportsDocEmailAction.ReceiptEmail = Adapter.EmailAddressSendReceiptTo;
			}

			// A transfer request is stored only when the config asks for the prompt, the session's
			// inventory location is a truck and the user confirms.
			if (deviceConfig.PromptToPrintManifestAfterDelivery)
			{
				if (IsInventoryLocationSetToTruck())
				{
					if (await Adapter.ConfirmAsync(LocalizableStrings.ConfirmViewTruckInventoryTitle, LocalizableStrings.ConfirmViewTruckInventory, LocalizableStrings.Yes, LocalizableStrings.No))
					{
						SetDataForActionTransfer();
					}
				}
			}
		}

		private bool IsInventoryLocationSetToTruck()
		{
			// The null-conditionals make a missing preferences manager, session or location count
			// as not a truck.
			var inventoryLocation = preferencesManager?.AuthenticationSession?.InventoryLocation;

			return inventoryLocation?.Type == LocationType.Truck;
		}
		private void SetDataForActionTransfer()
		{
			eventTracker.TrackEvent("Save and Open Truck Manifest");
			var request = GetTransferActionRequest();
			// Only tracks an event and stores the request in AppData under this key.
			appData.Set("transferActionRequest", request);
		}

		private TransferActionRequest GetTransferActionRequest()
		{
			return new TransferActionRequest
			{
				ActionId = 10011
			};
		}

		#endregion

		#region Implementation of IZplPreviewSource

		/// <summary>
		/// Previews are offered only on Android and only when thermal receipt printing is enabled.
		/// </summary>
		public bool CanPreviewZpl => DeviceInfo.Platform == DevicePlatform.Android && Action.IsThermalReceiptPrintingEnabled;

		/// <summary>
		/// Instructions show whenever the saved printer is not Zebra, including when no printer is
		/// saved.
		/// </summary>
		public string ZplPreviewInstructions => preferencesManager.ReceiptPrinter?.PrinterLanguage != PrinterLanguage.Zebra
			? LocalizableStrings.PreviewDeliveryReceiptInstructions
			: null;

		public string ZplMenuLabel => LocalizableStrings.PreviewDeliveryReceipt;

		public string UnableToGenerateZplPreviewMessage => LocalizableStrings.UnableToGenerateReceiptErrorMessage;

		/// <summary>
		/// The preview uses the first Zebra-language job, or null when there are no jobs.
		/// </summary>
		public PrintJob GetZplPreviewData() => Action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra).FirstOrDefault();

		#endregion
	}
}
