/*
 * Maps the DeliveryReceiptTemplateOverrides SQLite table, where each row stores override content
 * as text under an Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("DeliveryReceiptTemplateOverrides")]
public class DeliveryReceiptTemplateOverrideTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Content { get; set; }
}
