// Stand-in for Android.Content.PM.PackageManager and PackageInfo: the host knows one installed
// package, the app itself, as its AndroidManifest.xml describes it; the host has no camera flash or
// other optional hardware features.
using Android.App;

namespace Android.Content.PM
{
    public partial class PackageManager : Java.Lang.Object
    {
        public const string FeatureCameraFlash = "android.hardware.camera.flash";

        private readonly ActivityThread.PackageInfoHolder package;

        internal PackageManager(ActivityThread.PackageInfoHolder package)
        {
            this.package = package;
        }

        public PackageInfo GetPackageInfo(string packageName, Android.Content.PM.PackageInfoFlags flags) => Find(packageName);

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => Find(packageName);

        private PackageInfo Find(string packageName)
        {
            if (packageName != package.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }

            return new PackageInfo(package.VersionName, package.VersionCode);
        }

        public bool HasSystemFeature(string featureName) => false;

        public partial class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }

        /// <summary>
        /// The flags object of the API 33 overload of GetPackageInfo.
        /// </summary>
        public sealed partial class PackageInfoFlags : Java.Lang.Object
        {
            private PackageInfoFlags()
            {
            }

            public static PackageInfoFlags Of(long value) => new PackageInfoFlags();
        }
    }

    [System.Flags]
    public enum PackageInfoFlags
    {
        None = 0,
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName, int versionCode)
        {
            VersionName = versionName;
            VersionCode = versionCode;
        }

        public string VersionName { get; }

        public int VersionCode { get; }

        public long LongVersionCode => VersionCode;
    }
}
