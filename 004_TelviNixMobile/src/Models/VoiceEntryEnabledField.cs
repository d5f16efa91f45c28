namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents a field in the Mobile app that has been enabled for the Voice Entry feature. See <see cref="VoiceEntryHandler.IsEnabled(Location)"/>.
    /// </summary>
    public class VoiceEntryEnabledField
    {
        /// <summary>
        /// Defines the FieldName of the Voice Entry field.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Defines whether this Voice Entry field launches a new screen.
        /// </summary>
        public bool LaunchesNewScreen { get; set; }

        /// <summary>
        /// Defines whether this Voice Entry field does NOT launch a new screen.
        /// </summary>
        public bool DoesNotLaunchesNewScreen => !LaunchesNewScreen;

        /// <summary>
        /// Defines whether this Voice Entry field is a free-format text input.
        /// </summary>
        public bool IsFreeFormatTextInput { get; set; }

        /// <summary>
        /// Defines whether this Voice Entry field is NOT a free-format text input.
        /// </summary>
        public bool IsNotFreeFormatTextInput => !IsFreeFormatTextInput;

        /// <summary>
        /// Defines the second validation methodology to use when deciphering a voice entry field value. See <see cref="VoiceEntryHandler">VoiceEntryHandler class</see>.
        /// </summary>
        public VoiceEntryFieldValidationTypes ValidationType { get; set; }

        /// <summary>
        /// Defines a string array of known values for this Voice Entry field, which will always be tried to be matched first, before other validation. These values will use autocomplete to assist.
        /// </summary>
        public List<string> KnownValues { get; set; }
    }
}
