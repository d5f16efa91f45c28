using System;
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class FillLocation
    {
        public int TId { get; set; }
    }

    public class FillRack
    {
        public int TId { get; set; }
    }

    /// <summary>
    /// A filled asset with its lot, product code and readings; ExpirationDate is sent as text.
    /// </summary>
    public class FillTaggedAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public string LotNumber { get; set; }
        public FillProductCodeExistsRequest ProductCode { get; set; }
        public FillMeasurement Volume { get; set; }
        public FillMeasurement Weight { get; set; }
        public string ExpirationDate { get; set; }
        public List<CustomAssetProperty> CustomAssetInfo { get; set; }
    }

    public class FillNotScannedAsset
    {
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class FillProductCodeExistsRequest
    {
        public int TId { get; set; }
    }

    /// <summary>
    /// A value with its unit of measure.
    /// </summary>
    public class FillMeasurement
    {
        public decimal Value { get; set; }
        public FillUnitOfMeasure UnitOfMeasure { get; set; }
    }

    public class FillUnitOfMeasure
    {
        public int TId { get; set; }
    }

    /// <summary>
    /// The readings taken for a product code filled on a rack.
    /// </summary>
    public class FillProductCodeReading
    {
        public FillProductCodeExistsRequest ProductCode { get; set; }
        public FillCapacity Capacity { get; set; }
        public FillMeasurement InitialPressure { get; set; }
        public FillMeasurement FinalPressure { get; set; }
        public FillMeasurement FinalTemperature { get; set; }
    }

    /// <summary>
    /// The capacity option chosen for a reading.
    /// </summary>
    public class FillCapacity
    {
        public int? OptionTId { get; set; }
    }

    public class FillContainer
    {
        public int TId { get; set; }
        public int AssetId { get; set; }
        public List<FillContainerAsset> ContainerAssets { get; set; }
        public List<FillContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
    }

    public class FillContainerAsset
    {
        public int TId { get; set; }
    }

    public class FillContainerNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>
    /// A work order the fill fulfils.
    /// </summary>
    public class FillWorkOrder
    {
        public string WorkOrderNumber { get; set; }
        public int? ProductCodeTId { get; set; }
    }
}
