/*
 * Adds voice entry to a dropdown list screen once base initialization has finished.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
	public class DropdownListController : BaseController<IDropdownListAdapter, DropdownListController>
	{
		public DropdownListController(IDropdownListAdapter adapter) : base(adapter)
		{
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();
			await InitializeVoiceEntryAsync(Adapter);
		}
	}
}
