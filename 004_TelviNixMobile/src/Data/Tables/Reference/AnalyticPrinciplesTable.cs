/*
 * Maps the AnalyticPrinciples SQLite table, where each row holds a name under an integer Id
 * primary key.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("AnalyticPrinciples")]
public class AnalyticPrinciplesTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
}
