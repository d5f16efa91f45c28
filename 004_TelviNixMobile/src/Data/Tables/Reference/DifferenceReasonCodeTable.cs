/*
 * Maps the DifferenceReasonCodes SQLite table, where each row holds a code with its description,
 * grouped by TypeId.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("DifferenceReasonCodes")]
public class DifferenceReasonCodeTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Code { get; set; }
    public string Description { get; set; }
    public int TypeId { get; set; }
}
