/*
 * Base for modal screens. It gives subclasses scan-success feedback, with sound and vibration
 * chosen by ship/return mode, and saves crash-recovery data. The crash-recovery overloads save the
 * app's current action together with either unsaved assets or unsaved order items.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public abstract class BaseModalController < TAdapter, T > : BaseController<TAdapter, T> where TAdapter : class, IFragmentAdapter
                                                                                       where T : BaseModalController <TAdapter, T >
{
    private readonly IVibrationProvider vibrationProvider;
    private readonly IPreferencesManager preferencesManager;

    protected BaseModalController(TAdapter adapter) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        vibrationProvider = IoC.Resolve<IVibrationProvider>();
    }

    protected void NotifyUserDeliverySuccess(ShipReturnMode entryMode)
    {
        // Return mode plays the return sound and a single vibration. Every other mode plays the
        // normal success sound and a double vibration.
        Adapter.PlaySound(entryMode == ShipReturnMode.Return ? Sound.ScanSuccessReturn : Sound.ScanSuccess);

        // Only vibration depends on the preference; the sound has already played.
        if (!preferencesManager.VibrationEnabled) return;

        if (entryMode == ShipReturnMode.Return)
            vibrationProvider.Vibrate();
        else
            vibrationProvider.DoubleVibrate();
    }

    protected void SaveCrashRecovery(IEnumerable<AssetEntry>? unsavedAssets)
        => SaveAction(unsavedAssets, null);
    
    protected void SaveCrashRecovery(IEnumerable<OrderItem>? unsavedOrderItems)
        => SaveAction(null, unsavedOrderItems);

    /// <summary>
    /// Each public overload passes exactly one list, and the other is null.
    /// </summary>
    private void SaveAction(IEnumerable<AssetEntry>? unsavedAssets, IEnumerable<OrderItem>? unsavedOrderItems)
    {
        var action = GetAction();
        // Nothing is saved when there is no current action, when it is already saved, or when it
        // is unpersisted. So only persisted, unsaved actions reach the action manager.
        if (action == null || action.IsUnpersisted()) return;
        var actionManager = new ActionManager();
        actionManager.SaveActionForCrashRecovery(action as PersistedAction, unsavedAssets, unsavedOrderItems);
    }

    private BaseAction? GetAction()
    {
        var action = AppData.CurrentAction;
        if (action == null)
        {
            IoC.Resolve<ILogger>().Warn("Can't save crash recovery, not in an action.");
            return null;
        }
        // An already-saved persisted action is skipped silently, without the warning logged for a
        // missing action.
        if(action.IsPersisted() && action.CastAs<PersistedAction>().IsSaved) return null;

        return action;
    }
}
