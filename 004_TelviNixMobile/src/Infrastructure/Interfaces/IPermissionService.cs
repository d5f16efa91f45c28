/*
 * Checks and requests runtime permissions for Bluetooth scanning, push notifications and the
 * microphone, returning MAUI PermissionStatus values.
 */
using Microsoft.Maui.ApplicationModel;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPermissionService
{
    /// <summary>
    /// The only synchronous check here; every other check and request is awaited.
    /// </summary>
    PermissionStatus CheckBluetoothScanPermissionStatus();
    Task<PermissionStatus> RequestBluetoothScanPermission();
    string BluetoothScanPermissionRequiredMessage { get; }
    Task<PermissionStatus> CheckPushNotificationPermissionStatus();
    Task<PermissionStatus> RequestPushNotificationPermission();
    Task<PermissionStatus> CheckMicrophonePermissionStatus();
    Task<PermissionStatus> RequestMicrophonePermission();
}
