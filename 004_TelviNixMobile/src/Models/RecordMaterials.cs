namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The quantities of one material used with a container, by quantity type.
    /// </summary>
    public class RecordMaterials
    {
        public int MaterialCodeId { get; set; }
        public string MaterialName { get; set; }
        public string LotNumber { get; set; }
        public int RequestedQuantity { get; set; }
        public int DeliveredQuantity { get; set; }
        public int UsedQuantity { get; set; }
        public int ReturnedQuantity { get; set; }
        public int AdditionalQuantity { get; set; }
        public int DestroyedQuantity { get; set; }
    }
}
