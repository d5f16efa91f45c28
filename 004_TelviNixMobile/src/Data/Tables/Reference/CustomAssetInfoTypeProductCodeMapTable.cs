/*
 * Maps the CustomAssetInfoTypeProductCodeMap SQLite table, where each row pairs up to two
 * type/value conditions with a ValueToUse.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomAssetInfoTypeProductCodeMap")]
public class CustomAssetInfoTypeProductCodeMapTable
{
    [PrimaryKey] public int Id { get; set; }

    /// <summary>
    /// Every column other than Id and the string columns is a nullable type, so a row can leave any
    /// of those criteria empty.
    /// </summary>
    public int? TypeId1 { get; set; }
    public string Value1 { get; set; }
    public int? TypeId2 { get; set; }
    public string Value2 { get; set; }
    public string ValueToUse { get; set; }
    public int? AssetFamilyId { get; set; }
    public int? OwnershipId { get; set; }
    public int? OwnershipTypeId { get; set; }
    public bool? IsLiquid { get; set; }
    public short? AssetType { get; set; }
}
