/*
 * Builds lookup tables from reference-database voice entry mappings, one table for each mapping
 * type, with case-insensitive input keys.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class VoiceEntryMappingRepository : BaseRepository<VoiceEntryMappingTable, VoiceEntryMapping>, IVoiceEntryMappingRepository
    {
        public VoiceEntryMappingRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        /// <summary>
        /// The enum is compared as its stored integer value.
        /// </summary>
        private IEnumerable<VoiceEntryMapping> GetMappingsByType(VoiceEntryMappingType mappingType)
        {
            return GetListAsModels(m => m.MappingType == (int)mappingType);
        }

        /// <summary>
        /// Keys ignore case, so "Yes" and "YES" find the same value. Two rows of one type whose
        /// keys differ only by case make ToDictionary throw.
        /// </summary>
        public Dictionary<string, string> GetMappingDictionaryByType(VoiceEntryMappingType mappingType)
        {
            return GetMappingsByType(mappingType)
                .ToDictionary(
                    m => m.InputKey, m => m.MappedValue,
                    StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The stored integer is cast back to VoiceEntryMappingType.
        /// </summary>
        protected override VoiceEntryMapping ConvertToModel(VoiceEntryMappingTable table)
        {
            return new VoiceEntryMapping
            {
                Id = table.Id,
                MappingType = (VoiceEntryMappingType)table.MappingType,
                InputKey = table.InputKey,
                MappedValue = table.MappedValue,
            };
        }
    }
}
