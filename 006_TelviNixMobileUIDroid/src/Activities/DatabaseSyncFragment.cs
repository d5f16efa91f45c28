using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities;

/// <summary>
/// The database update with its progress (DatabaseSyncController); its result, a DatabaseSyncResult or none when
/// the update failed, goes to the screen that shows it.
/// </summary>
public class DatabaseSyncFragment : ProgressFragment
{
    protected override string ViewTitle => LocalizableStrings.SyncInProgress;

    protected override void SetUpController() => DatabaseSyncController.Create(this, null);
}
