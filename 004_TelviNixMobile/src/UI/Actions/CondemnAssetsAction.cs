/*
 * Condemns assets. It reuses the asset entry flow and sets scan rules that require every asset to
 * be found through an online lookup. When saved, the assets service creates a condemn record for
 * the session's default location.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
	public class CondemnAssetsAction : EnterAssetsAction
	{
		private readonly AssetsService assetsServices;

		public CondemnAssetsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			assetsServices = IoC.Resolve<AssetsService>();
		}

		public override async Task SaveAsync(ServerConfiguration serverConfig)
		{
			var locationId = IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId;
			await assetsServices.CreateCondemnAssetsRecord(this, locationId);
		}

		/// <summary>
		/// Each read builds a new options object. Assets must be found, lookups must be online, and
		/// manual entry defaults to key fields.
		/// </summary>
		public override EnterAssetsOptions EnterAssetsOptions =>
			new EnterAssetsOptions
			{
				ScanOptions = new AssetsEntryOptions
				{
					RequireAssetToBeFound = true,
					LookupType = LookupTypes.OnlineLookupRequired,
					PreferredKeyInMode = KeyInMode.KeyFields
				}
			};
	}
}
