// Stand-in for Android.OS.Vibrator, VibratorManager and VibrationEffect. The host has no vibration
// motor: the context hands out no vibrator service, so these only hold what they are given.
namespace Android.OS
{
    public partial class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator => false;

        public long[] LastPattern { get; private set; }

        public void Vibrate(VibrationEffect effect) => LastPattern = effect.Timings;

        public void Vibrate(long[] pattern, int repeat) => LastPattern = pattern;
    }

    public partial class VibratorManager : Java.Lang.Object
    {
        public Vibrator DefaultVibrator { get; } = new Vibrator();
    }

    public partial class VibrationEffect : Java.Lang.Object
    {
        private VibrationEffect(long[] timings, int repeat)
        {
            Timings = timings;
            Repeat = repeat;
        }

        public long[] Timings { get; }

        public int Repeat { get; }

        public static VibrationEffect CreateWaveform(long[] timings, int repeat) => new VibrationEffect(timings, repeat);
    }
}
