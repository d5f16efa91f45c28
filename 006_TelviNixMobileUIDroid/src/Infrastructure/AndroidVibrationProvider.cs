/*
 * Turns named vibration cues into millisecond patterns and plays them on the device vibrator
 * through a throttled Rx subject. Each public method pushes a pattern into the subject. Throttle
 * delivers only the last pattern, once 500 ms pass with no newer one. CreateVibration then starts
 * that waveform, choosing the vibrator API by Android version.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Android.App;
using Android.Content;
using Android.OS;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidVibrationProvider : IVibrationProvider, IDisposable
{
    private readonly Subject<long[]> vibrationSubject = new();
    private readonly IDisposable vibrationEffectSequence;

    public AndroidVibrationProvider()
    {
        // Calling Vibrate and then DoubleVibrate 100 ms apart yields only the double pattern,
        // played 500 ms after the second call.
        vibrationEffectSequence = vibrationSubject.Throttle(TimeSpan.FromMilliseconds(500)).Subscribe(CreateVibration);
    }

    public void Vibrate()
    {
        VibrateWithPattern(250);
    }

    public void DoubleVibrate()
    {
        VibrateWithPattern(250, 250, 250);
    }

    public void VibrateFailure()
    {
        VibrateWithPattern(750);
    }

    public void ShortVibrate()
    {
        VibrateWithPattern(125);
    }

    public void VibrateSelectionNeeded()
    {
        VibrateWithPattern(125, 125, 125, 125, 125);
    }

    public void VibrateActionNeeded()
    {
        VibrateSelectionNeeded();
    }

    private void VibrateWithPattern(params long[] pattern)
    {
        vibrationSubject.OnNext(pattern);
    }

    private void CreateVibration(params long[] pattern)
    {
        // A leading 0 is the initial off time, so the pattern alternates on and off. For example,
        // 250, 250, 250 means buzz for 250 ms, pause for 250 ms, then buzz for 250 ms, and -1
        // means the pattern does not repeat.
        var pat = pattern.Prepend(0).ToArray();
        var vibrator = GetVibrator();
        if (vibrator == null)
        {
            return;
        }

        if (OperatingSystem.IsAndroidVersionAtLeast(26))
        {
            var vibeEffect = VibrationEffect.CreateWaveform(new long[] { 0 }.Concat(pattern).ToArray(), -1);
            vibrator?.Vibrate(vibeEffect);
        }
        else
        {
            vibrator?.Vibrate(pat, -1);
        }
    }

    public void Dispose()
    {
        vibrationEffectSequence?.Dispose();
    }

    public static Vibrator GetVibrator()
    {
        if (OperatingSystem.IsAndroidVersionAtLeast(31))
        {
            return (Application.Context.GetSystemService(Context.VibratorManagerService) as VibratorManager)
                ?.DefaultVibrator;
        }

        return Application.Context.GetSystemService(Context.VibratorService) as Vibrator;
    }
}
