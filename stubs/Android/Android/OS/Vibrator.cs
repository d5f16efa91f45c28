// Stand-in for Android.OS.Vibrator, VibratorManager and VibrationEffect. The host has no vibration
// motor: the context hands out no vibrator service, and a vibration does nothing.
namespace Android.OS
{
    public partial class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator => false;

        public void Vibrate(VibrationEffect effect)
        {
        }

        public void Vibrate(long[] pattern, int repeat)
        {
        }
    }

    public partial class VibratorManager : Java.Lang.Object
    {
        public Vibrator DefaultVibrator { get; } = new Vibrator();
    }

    public partial class VibrationEffect : Java.Lang.Object
    {
        private VibrationEffect()
        {
        }

        public static VibrationEffect CreateWaveform(long[] timings, int repeat) => new VibrationEffect();
    }
}
