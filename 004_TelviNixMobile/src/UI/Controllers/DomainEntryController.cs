/*
 * Asks for a single sign-on domain and dismisses with the connection name that matches it. Buttons
 * and text changes are wired to adapter callbacks during initialization. Login stays enabled only
 * while a domain has been typed in.
 */
using System.Collections.Generic;
using System.Linq;

using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DomainEntryController : BaseController<IDomainEntryAdapter, DomainEntryController>
	{
		private readonly List<UserSingleSignOnDetails> users;

		public DomainEntryController(IDomainEntryAdapter adapter, DomainEntryOptions options) : base(adapter)
		{
			users = options.UserSingleSignOnDetailsList;
		}

		public static void Create(IDomainEntryAdapter adapter, DomainEntryOptions options)
		{
			Activator.CreateInstance(typeof(DomainEntryController), adapter, options); // Needed for reflection to work properly on iOS maui
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			// The username is prefilled from the first entry and is null when the list is empty.
			Adapter.Username = users.FirstOrDefault()?.UserName;
			Adapter.Login = Login;
			Adapter.Cancel = Cancel;
			Adapter.DomainTextChanged = LoginInformationChanged;
			Adapter.CanLogin = LoginInformationValid();
		}

		private bool LoginInformationValid()
		{
			return Adapter.Domain.HasValue();
		}

		private void LoginInformationChanged()
		{
			Adapter.CanLogin = LoginInformationValid();
		}

		private void Cancel()
		{
			Adapter.CancelAndDismiss();
		}

		private void Login()
		{
			// The first user whose connection name or domain name equals the typed text wins; if
			// none matches, the result is null.
			Adapter.SuccessAndDismiss(users.FirstOrDefault(u => u.ConnectionName == Adapter.Domain || u.DomainName == Adapter.Domain)?.ConnectionName);
		}
	}
}
