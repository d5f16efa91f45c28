/*
 * Sets up a complaint action with the session's default location as its starting location, then
 * saves it by handing the whole action to the complaint service.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
	public class ComplaintAction : PersistedAction
	{
		private readonly ComplaintService complaintService;

		public ComplaintAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			var preferences = IoC.Resolve<IPreferencesManager>();
			var locationRepo = IoC.Resolve<LocationRepository>();
			// InitializeIfNotSet keeps a location already in the restored state instead of
			// overwriting it with the default.
			InitializeIfNotSet<Location>(ActionDataType.Location, locationRepo.GetLocation(preferences.AuthenticationSession.DefaultLocationTId));

			complaintService = IoC.Resolve<ComplaintService>();
		}

		public override Task SaveAsync(ServerConfiguration serverConfig)
		{
			return complaintService.CreateComplaintRecord(this);
		}
	}
}
