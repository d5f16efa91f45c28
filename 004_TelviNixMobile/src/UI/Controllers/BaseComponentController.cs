/*
 * Provides shared helpers for component controllers that hold a typed adapter and a parent
 * adapter. The constructor resolves permission, preference and vibration services from IoC.
 * Helpers cover saving the current action for crash recovery, sound and vibration feedback, and
 * the Bluetooth scan permission check and request.
 */
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public abstract class BaseComponentController<TAdapter, TParentAdapter>
        where TAdapter : class
        where TParentAdapter : class, IAdapter
    {
        private readonly IPermissionService permissionService;
        private readonly IPreferencesManager preferencesManager;
        private readonly IVibrationProvider vibrationProvider;

        protected TAdapter Adapter { get; private set; }
        protected TParentAdapter ParentAdapter { get; }

        protected BaseComponentController(TAdapter adapter, TParentAdapter parentAdapter)
        {
            Adapter = adapter;
            ParentAdapter = parentAdapter;
            permissionService = IoC.Resolve<IPermissionService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
        }

        /// <summary>
        /// With no argument, falls back to AppData.CurrentAction, but only if it is a
        /// PersistedAction. A passed action first becomes the current action. If neither path
        /// yields an action, nothing is saved.
        /// </summary>
        protected void SaveCrashRecovery(PersistedAction action = null)
        {
            if (action == null)
            {
                action = AppData.CurrentAction as PersistedAction;
            }
            else
            {
                AppData.CurrentAction = action;
            }

            if (action != null)
            {
                var actionManager = new ActionManager();
                actionManager.SaveActionForCrashRecovery(action);
            }
        }

        /// <summary>
        /// The sound plays regardless of preferences. Only the vibration is gated by the
        /// VibrationEnabled preference, with a separate pattern for failure.
        /// </summary>
        protected void NotifyUser(bool success)
        {
            ParentAdapter.PlaySound(success ? Sound.ScanSuccess : Sound.ScanFailed);
            if (!preferencesManager.VibrationEnabled) { return; }

            if (success)
            {
                vibrationProvider.Vibrate();
                return;
            }

            vibrationProvider.VibrateFailure();
        }

        /// <summary>
        /// Returns true at once when the permission is already granted. Otherwise it prompts the
        /// user. On refusal it shows the localized error, unless suppressed, and returns false.
        /// </summary>
        protected async Task<bool> CheckAndRequestBluetoothPermissions(bool suppressErrorMessage = false)
        {
            var currentPermissionStatus = permissionService.CheckBluetoothScanPermissionStatus();
            if (currentPermissionStatus != PermissionStatus.Granted)
            {
                var permissionStatus = await permissionService.RequestBluetoothScanPermission();
                if (permissionStatus != PermissionStatus.Granted)
                {
                    if (!suppressErrorMessage)
                    {
                        await ParentAdapter.ShowErrorMessageAsync(permissionService.BluetoothScanPermissionRequiredMessage,
                            LocalizableStrings.PermissionRequiredTitle);
                    }
                    return false;
                }
            }

            return true;
        }
    }
}
