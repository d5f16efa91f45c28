// Stand-in for Android.OS.Build: the description of the device the app runs on. The host is a plain
// Linux machine, reported as an unbranded generic device on the newest SDK level listed here.
namespace Android.OS
{
    public static partial class Build
    {
        public static string Brand => "generic";
        public static string Manufacturer => "unknown";
        public static string Model => System.Environment.MachineName;
        public static string Device => "generic";

        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
            public static string Release => "14";
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        O_Mr1 = 27,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }
}
