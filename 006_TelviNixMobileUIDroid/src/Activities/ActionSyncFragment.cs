using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities;

/// <summary>
/// The ActionSync modal: the saved records go to the server while it shows the progress.
/// </summary>
public class ActionSyncFragment : ProgressFragment
{
    protected override string ViewTitle => LocalizableStrings.SyncInProgress;

    protected override void SetUpController() => ActionSyncController.Create(this);
}
