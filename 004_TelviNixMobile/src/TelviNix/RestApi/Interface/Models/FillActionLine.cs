/*
 * One product line of a fill action: product code, whole-number quantity, lot number, optional
 * expiry date, work and purchase order numbers, optional variable volume and weight each with a
 * unit name, and the previous product code.
 */
using System;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class FillActionLine
    {
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string WorkOrderNumber { get; set; }
        public string PurchaseOrder { get; set; }
        public decimal? VariableVolume { get; set; }
        public string VariableVolumeUnitOfMeasure { get; set; }
        public decimal? VariableWeight { get; set; }
        public string VariableWeightUnitOfMeasure { get; set; }
        public ProductCodeReference PreviousProductCode { get; set; }
    }
}
