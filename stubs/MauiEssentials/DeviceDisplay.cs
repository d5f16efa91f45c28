// Stand-in for the Android implementation of MAUI Essentials' DeviceDisplay, which the net10.0
// Microsoft.Maui.Essentials package lacks (there it reports a display of density 0): the main display
// as the host's display metrics give it. Platform.Init installs it.
using Android.App;
using Microsoft.Maui.Devices;

    internal sealed class AndroidDeviceDisplay : IDeviceDisplay
    {
        public bool KeepScreenOn { get; set; }

        public DisplayInfo MainDisplayInfo
        {
            get
            {
                var metrics = Application.Context.Resources.DisplayMetrics;
                return new DisplayInfo(metrics.WidthPixels, metrics.HeightPixels, metrics.Density, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
            }
        }

#pragma warning disable CS0067 // the host's display does not change
        public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
#pragma warning restore CS0067
    }
