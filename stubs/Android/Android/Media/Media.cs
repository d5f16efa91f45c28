// Stand-in for Android.Media: SoundPool, AudioAttributes and AudioManager. The host has no speaker:
// loaded sounds get ids and each play a stream id, and the audio manager keeps the streams the app
// mutes. Image and ImageReader are camera frames, which the host never has.
using System.Collections.Generic;
using Android.Content;

namespace Android.Media
{
    public partial class SoundPool : Java.Lang.Object
    {
        private int loaded;
        private int streams;

        private SoundPool()
        {
        }

        /// <summary>
        /// Loads a raw sound resource and returns its sound id.
        /// </summary>
        public int Load(Context context, int resId, int priority)
        {
            context.Resources.FilePath(resId);
            return ++loaded;
        }

        /// <summary>
        /// Returns a stream id, or 0 when the sound id was never loaded.
        /// </summary>
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate) =>
            soundID >= 1 && soundID <= loaded ? ++streams : 0;

        public partial class Builder : Java.Lang.Object
        {
            public Builder SetMaxStreams(int value) => this;

            public Builder SetAudioAttributes(AudioAttributes value) => this;

            public SoundPool Build() => new SoundPool();
        }
    }

    public partial class AudioAttributes : Java.Lang.Object
    {
        private AudioAttributes()
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder SetUsage(AudioUsageKind usage) => this;

            public Builder SetContentType(AudioContentType contentType) => this;

            public Builder SetLegacyStreamType(Stream streamType) => this;

            public AudioAttributes Build() => new AudioAttributes();
        }
    }

    public enum AudioUsageKind
    {
        AssistanceSonification = 13,
    }

    public enum AudioContentType
    {
        Sonification = 4,
    }

    public enum Stream
    {
        System = 1,
        Notification = 5,
    }

    public enum Adjust
    {
        Mute = -100,
        Unmute = 100,
    }

    public partial class AudioManager : Java.Lang.Object
    {
        private readonly HashSet<Stream> muted = new HashSet<Stream>();

        public bool IsStreamMute(Stream streamType) => muted.Contains(streamType);

        public void AdjustStreamVolume(Stream streamType, Adjust direction, int flags)
        {
            if (direction == Adjust.Mute)
            {
                muted.Add(streamType);
            }
            else if (direction == Adjust.Unmute)
            {
                muted.Remove(streamType);
            }
        }
    }

    public partial class Image : Java.Lang.Object
    {
    }

    public partial class ImageReader : Java.Lang.Object
    {
    }
}
