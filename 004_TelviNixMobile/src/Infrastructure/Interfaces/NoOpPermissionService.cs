/*
 * Implements IPermissionService without asking the platform for anything: every check and request
 * for Bluetooth scan, push notification and microphone permission returns
 * PermissionStatus.Unknown, and the Bluetooth message is empty. The Bluetooth check returns
 * directly, and the other methods return an already-completed task. Callers cannot tell granted
 * from denied through this service.
 */
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public class NoOpPermissionService : IPermissionService
    {
        public PermissionStatus CheckBluetoothScanPermissionStatus()
        {
            return PermissionStatus.Unknown;
        }

        /// <summary>
        /// The task is already completed, so awaiting it continues synchronously.
        /// </summary>
        public Task<PermissionStatus> RequestBluetoothScanPermission()
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }

        public string BluetoothScanPermissionRequiredMessage => string.Empty;

        public Task<PermissionStatus> CheckPushNotificationPermissionStatus()
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }

        public Task<PermissionStatus> RequestPushNotificationPermission()
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }

        public Task<PermissionStatus> CheckMicrophonePermissionStatus()
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }

        public Task<PermissionStatus> RequestMicrophonePermission()
        {
            return Task.FromResult(PermissionStatus.Unknown);
        }
    }
}
