// Stand-in for Android.Media: SoundPool, AudioAttributes and AudioManager. The host has no speaker:
// loaded sounds get ids and each play is kept in SoundPool.Played, and the audio manager keeps the
// stream volume settings the app makes. Image and ImageReader are camera frames, which the host never has.
using System.Collections.Generic;
using Android.Content;

namespace Android.Media
{
    public partial class SoundPool : Java.Lang.Object
    {
        private readonly Dictionary<int, int> sounds = new Dictionary<int, int>();
        private readonly List<int> played = new List<int>();

        private SoundPool(int maxStreams, AudioAttributes attributes)
        {
            MaxStreams = maxStreams;
            Attributes = attributes;
        }

        public int MaxStreams { get; }

        public AudioAttributes Attributes { get; }

        /// <summary>
        /// The resource ids of the sounds played so far, oldest first.
        /// </summary>
        public IReadOnlyList<int> Played => played;

        /// <summary>
        /// Loads a raw sound resource and returns its sound id.
        /// </summary>
        public int Load(Context context, int resId, int priority)
        {
            context.Resources.FilePath(resId);
            var soundId = sounds.Count + 1;
            sounds[soundId] = resId;
            return soundId;
        }

        /// <summary>
        /// Returns a stream id, or 0 when the sound id was never loaded.
        /// </summary>
        public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
        {
            if (!sounds.TryGetValue(soundID, out var resId))
            {
                return 0;
            }

            played.Add(resId);
            return played.Count;
        }

        public partial class Builder : Java.Lang.Object
        {
            private int maxStreams = 1;
            private AudioAttributes attributes;

            public Builder SetMaxStreams(int value)
            {
                maxStreams = value;
                return this;
            }

            public Builder SetAudioAttributes(AudioAttributes value)
            {
                attributes = value;
                return this;
            }

            public SoundPool Build() => new SoundPool(maxStreams, attributes);
        }
    }

    public partial class AudioAttributes : Java.Lang.Object
    {
        public AudioUsageKind Usage { get; private set; }

        public AudioContentType ContentType { get; private set; }

        public Stream LegacyStreamType { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            private readonly AudioAttributes attributes = new AudioAttributes();

            public Builder SetUsage(AudioUsageKind usage)
            {
                attributes.Usage = usage;
                return this;
            }

            public Builder SetContentType(AudioContentType contentType)
            {
                attributes.ContentType = contentType;
                return this;
            }

            public Builder SetLegacyStreamType(Stream streamType)
            {
                attributes.LegacyStreamType = streamType;
                return this;
            }

            public AudioAttributes Build() => attributes;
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
