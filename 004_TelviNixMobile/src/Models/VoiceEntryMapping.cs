namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents a a generic mapping from a user specific voice input to the associated field, so that the voice entry engine knows how to interpret requests.
    /// </summary>
    public class VoiceEntryMapping
    {
        /// <summary>
        /// Uniquely identifies the mapping. Stored in the Local Database.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// A mapped type.
        /// </summary>
        public VoiceEntryMappingType MappingType { get; set; }

        /// <summary>
        /// What the user would specifically state, using their agreed upon voice entry phrasing for the specified Question.
        /// </summary>
        public string InputKey { get; set; }

        /// <summary>
        /// The known value that is being mapped, for the associated question.
        /// </summary>
        public string MappedValue { get; set; }
    }
}
