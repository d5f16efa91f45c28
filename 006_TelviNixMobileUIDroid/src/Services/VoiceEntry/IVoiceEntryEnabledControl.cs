/*
 * Contract for controls that voice entry can activate and later deactivate.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Services.VoiceEntry;

public interface IVoiceEntryEnabledControl
{
    void ActivateForVoiceEntry();
    void DeactivateFromVoiceEntry();
}
