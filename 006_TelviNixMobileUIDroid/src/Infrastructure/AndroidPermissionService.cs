/*
 * Checks and requests runtime permissions through MAUI's Permissions API, choosing the permission
 * by Android API level, and remembers denials in the preferences manager. Bluetooth scanning maps
 * to location access below API 31 and to the two Bluetooth permissions from API 31 on.
 * Notifications need no runtime grant below API 33. For notifications and the microphone, a
 * request that returns Denied is persisted, and later requests return Denied without showing a
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using Microsoft.Maui.ApplicationModel;

#nullable enable
namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidPermissionService : IPermissionService
{
    private readonly IPreferencesManager preferencesManager;
    public AndroidPermissionService(IPreferencesManager preferencesManager)
    {
        this.preferencesManager = preferencesManager;
    }

    public PermissionStatus CheckBluetoothScanPermissionStatus()
    {
        if (!OperatingSystem.IsAndroidVersionAtLeast(31))
        {
            // Below API 31, scanning for Bluetooth devices depends on location access, so that
            // status is reported instead.
            return Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>().Result;
        }

        return Permissions.CheckStatusAsync<BluetoothScanPermission>().Result;
    }

    public Task<PermissionStatus> RequestBluetoothScanPermission()
    {
        if (!OperatingSystem.IsAndroidVersionAtLeast(31))
        {
            return Permissions.RequestAsync<Permissions.LocationWhenInUse>();
        }

        return Permissions.RequestAsync<BluetoothScanPermission>();
    }

    public async Task<PermissionStatus> CheckPushNotificationPermissionStatus()
    {
        if (!OperatingSystem.IsAndroidVersionAtLeast(33))
        {
            return PermissionStatus.Granted;
        }

        return await Permissions.CheckStatusAsync<PostNotificationPermission>();
    }

    public async Task<PermissionStatus> RequestPushNotificationPermission()
    {
        // Checked before the API level, so a stored denial returns Denied even on versions where
        // Granted would otherwise be returned.
        if (preferencesManager.PushNotificationPermissionDenied)
        {
            return PermissionStatus.Denied;
        }

        if (OperatingSystem.IsAndroidVersionAtLeast(33))
        {
            var status = await Permissions.RequestAsync<PostNotificationPermission>();
            // Only Denied is stored; any other status leaves the flag unset, so the next call
            // prompts again.
            if (status == PermissionStatus.Denied)
            {
                await preferencesManager.SetPushNotificationPermissionDeniedAsync(true);
            }
            return status;
        }
        return PermissionStatus.Granted;
    }

    public async Task<PermissionStatus> CheckMicrophonePermissionStatus()
    {
        return await Permissions.CheckStatusAsync<Permissions.Microphone>();
    }

    public async Task<PermissionStatus> RequestMicrophonePermission()
    {
        // Once a denial has been stored, this method never shows the system prompt again.
        if (preferencesManager.MicrophonePermissionDenied)
        {
            return PermissionStatus.Denied;
        }

        var status = await Permissions.RequestAsync<Permissions.Microphone>();
        if (status == PermissionStatus.Denied)
        {
            await preferencesManager.SetMicrophonePermissionDeniedAsync(true);
        }
        return status;
    }

    public string BluetoothScanPermissionRequiredMessage
    {
        get
        {
            // Matches the permission chosen in CheckBluetoothScanPermissionStatus, so the failure
            // text names the permission that was actually requested.
            if (!OperatingSystem.IsAndroidVersionAtLeast(31))
            {
                return LocalizableStrings.BluetoothLocationPermissionFailureMessage;
            }

            return LocalizableStrings.BluetoothScanPermissionFailureMessage;
        }
    }
}

/// <summary>
/// Groups the scan and connect permissions so that one request asks for both; each entry is flagged
/// as a runtime permission.
/// </summary>
public class BluetoothScanPermission : Permissions.BasePlatformPermission
{
    public override (string androidPermission, bool isRuntime)[] RequiredPermissions
    {
        get
        {
            var permissions = new List<(string androidPermission, bool isRuntime)>
            {
                ("android.permission.BLUETOOTH_SCAN", true),
                ("android.permission.BLUETOOTH_CONNECT", true),
            };
            return permissions.ToArray();
        }
    }
}

public class PostNotificationPermission : Permissions.BasePlatformPermission
{
    public override (string androidPermission, bool isRuntime)[] RequiredPermissions
    {
        get
        {
            var permissions = new List<(string androidPermission, bool isRuntime)>
            {
                ("android.permission.POST_NOTIFICATIONS", true)
            };
            return permissions.ToArray();
        }
    }
}
