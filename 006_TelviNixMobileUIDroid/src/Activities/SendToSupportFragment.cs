using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities;

/// <summary>
/// Sends the device's saved records to support (SendToSupport) while it shows the progress.
/// </summary>
public class SendToSupportFragment : ProgressFragment
{
    protected override string ViewTitle => LocalizableStrings.SendToSupportTitle;

    protected override void SetUpController() => SendToSupportController.Create(this);
}
