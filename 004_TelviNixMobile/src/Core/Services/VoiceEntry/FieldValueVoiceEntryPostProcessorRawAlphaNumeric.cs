namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    /// <summary>
    /// Looks at text that is supposed to be letters and digits only: spoken groups are joined and
    /// every other character, spaces included, is removed.
    /// </summary>
    public class FieldValueVoiceEntryPostProcessorRawAlphaNumeric : FieldValueVoiceEntryPostProcessor
    {
        protected override string RemoveCharactersPattern => @"[^\p{L}\d]";
    }
}
