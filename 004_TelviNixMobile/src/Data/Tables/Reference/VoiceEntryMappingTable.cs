using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// One spoken input and the value it maps to; MappingType holds a VoiceEntryMappingType.
/// </summary>
[Table("VoiceEntryMappings")]
public class VoiceEntryMappingTable
{
    [PrimaryKey] public int Id { get; set; }
    public int MappingType { get; set; }
    public string InputKey { get; set; }
    public string MappedValue { get; set; }
}
