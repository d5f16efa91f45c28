/*
 * Returns a string-to-string lookup for one kind of voice entry mapping.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IVoiceEntryMappingRepository
{
    Dictionary<string, string> GetMappingDictionaryByType(VoiceEntryMappingType mappingType);
}
