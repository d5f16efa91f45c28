// Stand-in for the Android implementation of MAUI Essentials' Permissions, which the net10.0
// Microsoft.Maui.Essentials package lacks (there every check throws): a permission is answered as the device
// answers an app whose user allowed what it asked for: granted when each runtime permission that it needs is
// declared in the app's AndroidManifest.xml (which the build copies beside the program, in android/), denied
// otherwise (there is no system dialog to ask the user with); one that needs no runtime permission is granted,
// as on Android. The parts that check permissions (004, 006) compile this file, so that it takes the place of
// the package's class there; this project leaves it out.
using System.Xml.Linq;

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
            /// <summary>
            /// The permissions that the app's AndroidManifest.xml declares (its uses-permission elements).
            /// </summary>
            private static readonly Lazy<string[]> Declared = new(() =>
            {
                var manifest = Path.Combine(AppContext.BaseDirectory, "android", "AndroidManifest.xml");
                XNamespace android = "http://schemas.android.com/apk/res/android";
                return File.Exists(manifest)
                    ? XDocument.Load(manifest).Root.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name")).ToArray()
                    : [];
            });

            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => new (string, bool)[0];

            public override Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(RequiredPermissions.Where(p => p.isRuntime).All(p => Declared.Value.Contains(p.androidPermission))
                    ? PermissionStatus.Granted : PermissionStatus.Denied);

            /// <summary>
            /// The host asks no one: the status is what the manifest gives.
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
