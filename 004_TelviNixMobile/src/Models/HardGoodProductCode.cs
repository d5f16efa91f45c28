namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Product code of an untracked item counted by quantity.
    /// </summary>
    public class HardGoodProductCode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsLotNumberRequiredDuringDelivery { get; set; }
        public bool IsLotNumberRequiredDuringPick { get; set; }
        public bool IsLotNumberRequiredDuringLoad { get; set; }
        public bool IsLotNumberRequiredDuringUnload { get; set; }
        public bool IsLotNumberRequiredDuringMaintenanceWorkOrder { get; set; }
    }
}
