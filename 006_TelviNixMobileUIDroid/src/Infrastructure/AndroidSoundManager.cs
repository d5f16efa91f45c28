using System.Collections.Generic;
using Android.App;
using Android.Media;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Droid;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidSoundManager
{
    private SoundPool soundPool;
    private Dictionary<Sound, int> map;

    public AndroidSoundManager()
    {
        CreateSoundPool();
    }

    /// <summary>
    /// Up to four sounds can play at once; usage and legacy stream route them as notification-style
    /// sonification.
    /// </summary>
    private void CreateSoundPool()
    {
        var builder = new SoundPool.Builder();
        builder.SetMaxStreams(4);

        var attributes = new AudioAttributes.Builder();
        attributes.SetUsage(AudioUsageKind.AssistanceSonification);
        attributes.SetContentType(AudioContentType.Sonification);
        attributes.SetLegacyStreamType(Android.Media.Stream.Notification);
        builder.SetAudioAttributes(attributes.Build());

        soundPool = builder.Build();
        map = new Dictionary<Sound, int>();

        Add(Sound.AdjustPin, Resource.Raw.xylo1);
        Add(Sound.Success, Resource.Raw.xylo4);
        Add(Sound.Failure, Resource.Raw.corner);
        Add(Sound.BarcodeDetected, Resource.Raw.beep);
        Add(Sound.BatteryCritical, Resource.Raw.buzz);
        Add(Sound.BatteryNormal, Resource.Raw.ding);
        Add(Sound.NetworkOffline, Resource.Raw.offline);
        Add(Sound.NetworkOnline, Resource.Raw.online);
        Add(Sound.PanelOpen, Resource.Raw.zen1);
        Add(Sound.PanelClose, Resource.Raw.zen2);
        Add(Sound.SelectionNeeded, Resource.Raw.taSelectionNeeded);
        Add(Sound.ActionNeeded, Resource.Raw.taActionRequired);
        Add(Sound.UploadSuccess, Resource.Raw.taUploadSucceeded);
    }

    /// <summary>
    /// Load is asynchronous, so Play right after construction may be silent until loading finishes;
    /// adding a Sound twice throws.
    /// </summary>
    private void Add(Sound sound, int resourceId)
    {
        map.Add(sound, soundPool.Load(Application.Context, resourceId, priority: 1));
    }

    public void Play(Sound sound)
    {
        // Throws KeyNotFoundException for a Sound not registered above.
        soundPool.Play(map[sound], leftVolume: 1, rightVolume: 1, priority: 1, loop: 0, rate: 1f);
    }
}
