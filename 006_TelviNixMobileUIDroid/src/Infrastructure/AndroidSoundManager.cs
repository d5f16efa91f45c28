/*
 * Preloads a fixed set of raw audio resources into a SoundPool and plays them by Sound value. The
 * constructor builds the pool with notification-style sonification attributes. It then fills a map
 * from each Sound to the ID returned by SoundPool.Load, and Play looks that ID up.
 */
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

    private void CreateSoundPool()
    {
        var builder = new SoundPool.Builder();
        // At most four sounds play at once; when a fifth starts, the pool may stop a
        // lower-priority stream.
        builder.SetMaxStreams(4);

        var attributes = new AudioAttributes.Builder();
        attributes.SetUsage(AudioUsageKind.AssistanceSonification);
        attributes.SetContentType(AudioContentType.Sonification);
        attributes.SetLegacyStreamType(Android.Media.Stream.Notification);
        builder.SetAudioAttributes(attributes.Build());

        soundPool = builder.Build();
        map = new Dictionary<Sound, int>();

        Add(Sound.ScanSuccess, Resource.Raw.beep);
        Add(Sound.ScanSuccessReturn, Resource.Raw.ding);
        Add(Sound.ScanFailed, Resource.Raw.buzz);
        Add(Sound.LookupStarted, Resource.Raw.xylo1);
        Add(Sound.RecordSaveSucceeded, Resource.Raw.xylo4);
        Add(Sound.OperationCompleted, Resource.Raw.zen2);
        Add(Sound.OperationFailed, Resource.Raw.corner);
        Add(Sound.SyncSuccess, Resource.Raw.taUploadSucceeded);
        Add(Sound.SyncFailed, Resource.Raw.offline);
        Add(Sound.DeviceDiscoveryCompleted, Resource.Raw.online);
        Add(Sound.ClassificationNeeded, Resource.Raw.zen1);
        Add(Sound.SelectionNeeded, Resource.Raw.taSelectionNeeded);
        Add(Sound.ActionNeeded, Resource.Raw.taActionRequired);
    }

    private void Add(Sound sound, int resourceId)
    {
        // Dictionary.Add throws on a repeated Sound, so each Sound can be registered only once.
        // Loading is asynchronous, so a sound played before it finishes loading may be silent.
        map.Add(sound, soundPool.Load(Application.Context, resourceId, priority: 1));
    }

    public void Play(Sound sound)
    {
        // A Sound that was never added throws KeyNotFoundException. Loop 0 plays the sound once,
        // at normal rate and full volume.
        soundPool.Play(map[sound], leftVolume: 1, rightVolume: 1, priority: 1, loop: 0, rate: 1f);
    }
}
