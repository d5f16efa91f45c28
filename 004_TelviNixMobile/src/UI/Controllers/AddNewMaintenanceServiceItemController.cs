/*
 * Secondary workflow step that collects assets and a resolution code for a maintenance service
 * item by delegating to a component controller. It needs a Product with a ServiceProductCode in
 * the workflow data and a MaintenanceWorkOrderAction as the current action; without either, no
 * component is built, hardware scans are ignored and continuing stays disabled. Barcode hardware
 * scans are always accepted and passed to the component, while RFID scans never are. Continuing
 * requires at least one asset plus either a resolution code or a config where the code is not
 * required, and the component's result becomes the step's result.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	public class AddNewMaintenanceServiceItemController : BaseSecondaryWorkflowController<IEditMaintenanceServiceItemAdapter, AddNewMaintenanceServiceItemController>
	{
		private EditMaintenanceServiceItemComponentController componentController;
		private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

		public AddNewMaintenanceServiceItemController(IEditMaintenanceServiceItemAdapter adapter) : base(adapter)
		{
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			Adapter.ViewTitle = LocalizableStrings.ViewTitleEditMaintenanceServiceItem;
			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Always;
			Adapter.AcceptRfidScans = RfidScanAcceptance.Never;

			var product = Workflow.GetData<Product>("Product");

			var action = AppData.CurrentAction as MaintenanceWorkOrderAction;

			if (product?.ServiceProductCode == null || action == null)
			{
				return;
			}

			// OnAssetsUpdated makes the component recompute the continue flag each time its asset
			// list changes.
			componentController = new EditMaintenanceServiceItemComponentController(Adapter.EditMaintenanceServiceItemComponent, Adapter)
			{
				Instructions = LocalizableStrings.AssetRequiredForServiceItemWarningMessage,
				OnAssetsUpdated = SetCanContinue
			};

			componentController.Initialize(new EditMaintenanceServiceItemOptions
			{
				ServiceProductCode = product.ServiceProductCode,
				Assets = [],
			});
		}

		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			if (componentController == null)
			{
				return;
			}

			await componentController.OnHardwareScan(value, tagType);
		}

		protected override bool ValidateNext()
		{
			SetCanContinue();
			return Adapter.CanContinue;
		}

		private void SetCanContinue()
		{
			if (componentController == null)
			{
				Adapter.CanContinue = false;
				return;
			}

			var result = componentController.Result;

			// Example: one asset, no resolution code and a config requiring a code gives false;
			// adding a code gives true.
			if (result.Assets.None())
			{
				Adapter.CanContinue = false;
				return;
			}

			Adapter.CanContinue = result.ResolutionCode != null || deviceConfig.ResolutionCodeIsNotRequired();
		}

		protected override object GetResult()
		{
			return componentController.Result;
		}

		protected override Task RefreshAsync()
		{
			// The flag is recomputed before the base refresh so the refreshed view shows the
			// current state.
			SetCanContinue();
			return base.RefreshAsync();
		}
	}
}
