/*
 * Maps a field's voice-entry validation type to a new post-processor, so every call returns a
 * fresh instance. Any type without its own case gets the general
 * FieldValueVoiceEntryPostProcessor.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.VoiceEntry
{
    public class FieldValueVoiceEntryPostProcessorFactory : IFieldValueVoiceEntryPostProcessorFactory
    {
        public IVoiceEntryPostProcessor GetProcessor(VoiceEntryFieldValidationTypes validationType)
        {
            switch (validationType)
            {
                // Date and DateMonthYear share date parsing, because the MonthYear processor
                // derives from the Date processor.
                case VoiceEntryFieldValidationTypes.Date:
                    return new FieldValueVoiceEntryPostProcessorDate();
                case VoiceEntryFieldValidationTypes.DateMonthYear:
                    return new FieldValueVoiceEntryPostProcessorMonthYear();
                case VoiceEntryFieldValidationTypes.DateWeekYear:
                    return new FieldValueVoiceEntryPostProcessorWeekYear();
                case VoiceEntryFieldValidationTypes.Integer:
                    return new FieldValueVoiceEntryPostProcessorInt();
                case VoiceEntryFieldValidationTypes.Decimal:
                    return new FieldValueVoiceEntryPostProcessorDecimal();
                case VoiceEntryFieldValidationTypes.RawAlphaNumeric:
                    return new FieldValueVoiceEntryPostProcessorRawAlphaNumeric();
                // KnownValues derives from the general processor and falls back to its cleanup
                // when no choices are given.
                case VoiceEntryFieldValidationTypes.KnownValues:
                    return new FieldValueVoiceEntryPostProcessorKnownValues();
                case VoiceEntryFieldValidationTypes.SerialNumber:
                    return new FieldValueVoiceEntryPostProcessorSerialNumber();
                default:
                    return new FieldValueVoiceEntryPostProcessor();
            }
        }
    }
}
