/*
 * Maps the Forms SQLite table, where each row holds a form's title and its version, stored as
 * text.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Forms")]
public class FormTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Title { get; set; }
    public string Version { get; set; }
}
