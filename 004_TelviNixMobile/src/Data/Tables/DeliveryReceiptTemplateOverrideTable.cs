/*
 * Row mapping for DeliveryReceiptTemplateOverrides: an id and its override content as a string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("DeliveryReceiptTemplateOverrides")]
    public class DeliveryReceiptTemplateOverrideTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Content { get; set; }
    }
}
