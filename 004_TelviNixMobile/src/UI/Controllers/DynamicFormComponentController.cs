/*
 * Builds and validates the dynamic form fields hosted inside a parent screen. Refresh creates view
 * models from the option models, sorts them by DisplayIndex and gives them to the adapter with a
 * voice entry flag. ValidateNext checks network warnings first and then field validation. When a
 * field calls back to signal a change, ValidateNext runs again, so warnings stay current. The
 * initialized flag makes both checks pass until fields have been built.
 */
using System.Linq;

using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;
using static TelviNix.Mobile.IoC;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DynamicFormComponentController : BaseComponentController<IDynamicFormComponentAdapter, IAdapter>
	{
		public List<DynamicFormField> DynamicFormFields { get; set; } = new List<DynamicFormField>();
		/// <summary>
		/// These hooks are read when fields are created. Assign them before Refresh, because a
		/// later change does not reach fields that already exist.
		/// </summary>
		public Action<DynamicFormField> OnFormFieldInitialized { get; set; } = dff => { };
		public Action<DynamicFormField> OnFormFieldUpdated { get; set; } = dff => { };
		private readonly DynamicFormComponentOptions options;
		private bool initialized;
		private readonly Mobile.Models.DeviceConfig deviceConfig;
		private readonly ICapabilities capabilities;
		private readonly IPreferencesManager preferencesManager;

		public DynamicFormComponentController(IDynamicFormComponentAdapter adapter, IAdapter parentAdapter, DynamicFormComponentOptions options) : base(adapter, parentAdapter)
		{
			this.options = options;
			deviceConfig = Resolve<DeviceConfigManager>().Current;
			preferencesManager = Resolve<IPreferencesManager>();
			capabilities = Resolve<ICapabilities>();
		}

		public void Initialize()
		{
			Refresh();
		}

		public void Refresh()
		{
			// With no form fields, the previous field list and the initialized flag are left as
			// they are.
			if (!options.FormFields.Any())
			{
				return;
			}

			InitializeFormFields();
			HandleNetworkWarningMessages();

			// Voice entry needs the device config setting, platform support and a microphone
			// permission that has not been denied.
			var voiceEntryEnabled = deviceConfig.IsDeviceVoiceEntryEnabled && capabilities.SupportsVoiceEntry &&
			                        !preferencesManager.MicrophonePermissionDenied;
			Adapter.Render(DynamicFormFields, voiceEntryEnabled);
		}

		private void InitializeFormFields()
		{
			var action = AppData.CurrentAction;

			DynamicFormFields = options.FormFields.Select(model => DynamicFormField.Create(model, null, action, OnFormFieldUpdated, () =>
			{
				ValidateNext();
			}, true, () =>
			{
				ParentAdapter.ShowProgressIndicator();
			}, ParentAdapter.DismissProgressIndicator)).OrderBy(ff => ff.DisplayIndex).ToList();

			foreach (var dynamicFormField in DynamicFormFields)
			{
				// Each field records the display index of the form that contains it, and listeners
				// are told only after the index is set.
				dynamicFormField.FormDisplayIndex = options.DisplayIndex;
				OnFormFieldInitialized(dynamicFormField);
			}
			initialized = true;
		}

		public bool ValidateNext()
		{
			if (!initialized)
			{
				return true;
			}

			// A network warning takes priority over field errors and also stops the parent screen
			// from continuing.
			if (!HandleNetworkWarningMessages())
			{
				return false;
			}

			// Select is lazy, so Validate runs on each field in display order only until the first
			// invalid one is found.
			var invalidField = DynamicFormFields.Select(ff => ff.Validate()).FirstOrDefault(v => !v.IsValid);

			var valid = invalidField == null;
			// A valid form clears any earlier warning text.
			Adapter.WarningMessage = valid ? null : invalidField!.ErrorMessage;

			return valid;
		}

		private bool HandleNetworkWarningMessages()
		{
			if (!initialized)
			{
				return true;
			}

			foreach (var field in DynamicFormFields)
			{
				if (field.NetworkWarningMessage.HasValue())
				{
					Adapter.WarningMessage = field.NetworkWarningMessage;
					// Only parents that implement ISupportContinue have continuing disabled. Other
					// parents just show the warning.
					ParentAdapter.ApplyIfImplements<ISupportContinue>(pa => pa.CanContinue = false);
					return false;
				}
			}

			return true;
		}
	}
}
