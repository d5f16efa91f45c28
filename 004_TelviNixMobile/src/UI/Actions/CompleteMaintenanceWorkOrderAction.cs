/*
 * Completes a maintenance work order. The holder and the order live in the action's stored data.
 * Before saving, a planned order is marked completed in the local maintenance order repository,
 * and the service then creates the completion record from this action.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
	public class CompleteMaintenanceWorkOrderAction : PersistedAction
	{
		private const string CompleteMaintenanceOrderStateKey = "CompleteMaintenanceOrder";
		private readonly IMaintenanceOrderRepository orderRepository;
		private readonly MaintenanceWorkOrderService maintenanceWorkOrderService;

		public CompleteMaintenanceWorkOrderAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			orderRepository = IoC.Resolve<IMaintenanceOrderRepository>();
			maintenanceWorkOrderService = IoC.Resolve<MaintenanceWorkOrderService>();
		}

		public Holder Holder
		{
			get => GetActionData<Holder>(ActionDataType.Holder);
			set => SetActionData(ActionDataType.Holder, value);
		}

		public MaintenanceOrder Order
		{
			get => GetActionData<MaintenanceOrder>(CompleteMaintenanceOrderStateKey);
			set => SetActionData(CompleteMaintenanceOrderStateKey, value);
		}

		public override async Task SaveAsync(ServerConfiguration serverConfig)
		{
			await maintenanceWorkOrderService.CreateCompleteMaintenanceWorkOrderRecord(this);
		}

		public override void BeforeSave()
		{
			// Runs before the base BeforeSave, so the local completion is recorded ahead of the
			// base class's pre-save work.
			MarkOrderAsCompleted();
			base.BeforeSave();
		}

		private void MarkOrderAsCompleted()
		{
			// A null order or an unplanned order leaves the repository untouched. Only planned
			// orders have a local entry to mark.
			if (Order?.IsPlanned ?? false)
			{
				orderRepository.MarkOrderAsCompleted(Order.Id);
			}
		}
	}
}
