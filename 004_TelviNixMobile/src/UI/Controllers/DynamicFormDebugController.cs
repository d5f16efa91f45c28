/*
 * Shows a read-only text dump of one stored dynamic form: its title, version and id, then the
 * debug string of each field in display order. If the form is not found, a short message is shown
 * instead. Done closes the modal through the cancel path, so it returns no result.
 */
using System.Linq;
using System.Text;

using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.IoC;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DynamicFormDebugController : BaseModalController<IDynamicFormDebugAdapter, DynamicFormDebugController>
	{
		private readonly IDynamicFormRepository dynamicFormRepository;
		private readonly IFormFieldRepository formFieldRepository;
		private readonly int formId;

		public DynamicFormDebugController(IDynamicFormDebugAdapter adapter, int formId) : base(adapter)
		{
			dynamicFormRepository = Resolve<IDynamicFormRepository>();
			formFieldRepository = Resolve<IFormFieldRepository>();
			this.formId = formId;
		}

		public static void Create(IDynamicFormDebugAdapter adapter, int formId)
		{
			Activator.CreateInstance(typeof(DynamicFormDebugController), adapter, formId); // Needed for reflection to work properly on iOS maui
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();
			Adapter.Done = Done;
			var form = dynamicFormRepository.GetForm(formId);

			if (form == null)
			{
				Adapter.DebugText = "Unable to get form details";
				return;
			}

			// Fields are built from the repository models without callbacks, only so their debug
			// strings can be read.
			var formFields = formFieldRepository.GetFormFieldsFor(formId).Select(m => DynamicFormField.Create(m)).OrderBy(f => f.DisplayIndex).ToList();

			var sb = new StringBuilder();
			// For example, a form titled Survey with version 3 and id 12 starts with "Survey v3"
			// and "Form Id: 12", followed by a blank line before each field.
			sb.AppendFormat("{0} v{1}\n", form.Title, form.Version);
			sb.AppendFormat("Form Id: {0}\n", form.Id);

			foreach (var df in formFields)
			{
				sb.AppendLine();
				sb.AppendLine(df.ToDebugString());
			}

			Adapter.DebugText = sb.ToString();
		}

		private void Done()
		{
			Adapter.CancelAndDismiss();
		}
	}
}
