/*
 * Data shapes for loading lot-numbered stock onto a truck. Each product code carries a list of lot
 * number and quantity pairs, plus a hard-good flag.
 */
namespace TelviNix.RestApi.Interface.Models
{
    using System.Collections.Generic;

    public class LoadTruckItemLotNumbers
    {
        public int ProductCode { get; set; }
        public List<LotQuantities> LotQuantities { get; set; }
        public bool IsHardGood { get; set; }

    }

    public class LotQuantities
    {
        public string LotNumber { get; set; }
        public int Quantity { get; set; }
    }
}
