// Stand-in for the Android implementation of MAUI Essentials' Permissions, which the net10.0
// Microsoft.Maui.Essentials package lacks (there every check throws): a permission's status is the
// Android host's for the runtime permissions that it needs, and the host grants none of them (it has no
// location or microphone, and no system dialog to ask the user with); one that needs no
// runtime permission is granted, as on Android. The parts that check permissions (004, 006) compile this
// file, so that it takes the place of the package's class there; this project leaves it out.
namespace Microsoft.Maui.ApplicationModel
{
    public static partial class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new() => new TPermission().RequestAsync();

        public abstract partial class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public partial class BasePlatformPermission : BasePermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => new (string, bool)[0];

            public override Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(RequiredPermissions.Any(p => p.isRuntime) ? PermissionStatus.Denied : PermissionStatus.Granted);

            /// <summary>
            /// The host asks no one, so the status stays as it is.
            /// </summary>
            public override Task<PermissionStatus> RequestAsync() => CheckStatusAsync();
        }

        public partial class LocationWhenInUse : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new[] { ("android.permission.ACCESS_COARSE_LOCATION", true), ("android.permission.ACCESS_FINE_LOCATION", true) };
        }

        public partial class Microphone : BasePlatformPermission
        {
            public override (string androidPermission, bool isRuntime)[] RequiredPermissions =>
                new[] { ("android.permission.RECORD_AUDIO", true) };
        }
    }
}
