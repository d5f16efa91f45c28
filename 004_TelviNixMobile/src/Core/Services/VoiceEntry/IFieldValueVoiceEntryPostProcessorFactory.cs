/*
 * Picks the voice entry post-processor for a field's validation type.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.VoiceEntry;

public interface IFieldValueVoiceEntryPostProcessorFactory
{
    IVoiceEntryPostProcessor GetProcessor(VoiceEntryFieldValidationTypes validationType);
}
