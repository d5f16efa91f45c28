namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Switches read from the "featuretoggles.json" setting; an absent value keeps the default.
    /// </summary>
    public class FeatureToggles
    {
        public bool DisableAppCenter { get; set; }
        public bool DisableAssetLookup { get; set; }
        public bool DisableGeolocation { get; set; }
        public bool DisableSentryLogging { get; set; }
        public bool EnableSentryTracingInNonProd { get; set; }
        public decimal? SentryTraceSampleRate { get; set; }
        public bool MuteSystemSoundDuringVoiceEntry { get; set; }
        public bool UseLegacyiOSModalDismissalBehavior { get; set; }
        public int? PhotoCompressionLevel { get; set; }
        public int? PhotoSize { get; set; }
    }
}
