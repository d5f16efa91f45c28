// Stand-in for the Android implementation of MAUI Essentials' DeviceInfo, which the net10.0
// Microsoft.Maui.Essentials package lacks (there the platform is unknown): an Android device as the host's Build
// values give it. Platform.Init installs it.
using Android.OS;
using Microsoft.Maui.Devices;

    internal sealed class AndroidDeviceInfo : IDeviceInfo
    {
        public string Model => Build.Model;

        public string Manufacturer => Build.Manufacturer;

        public string Name => Build.Device;

        public string VersionString => Build.VERSION.Release;

        public Version Version => Version.Parse(Build.VERSION.Release + ".0");

        public DevicePlatform Platform => DevicePlatform.Android;

        public DeviceIdiom Idiom => DeviceIdiom.Phone;

        public DeviceType DeviceType => DeviceType.Virtual;
    }
