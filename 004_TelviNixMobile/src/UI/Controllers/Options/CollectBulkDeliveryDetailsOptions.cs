/*
 * Combines a bulk tank's product name, capacity and capacity unit with a delivery entry's volume
 * reading, lot number and planning flag.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectBulkDeliveryDetailsOptions : IControllerOptions
{
    public string ProductCodeName { get; set; }
    public decimal? MaxCapacity { get; set; }
    public UnitOfMeasure MaxCapacityUnitOfMeasure { get; set; }
    public UnitOfMeasure VolumeUnitOfMeasure { get; set; }
    public IVolumeReading VolumeReading { get; set; }
    public string LotNumber { get; set; }
    public bool IsIgnoredInPlanning { get; set; }

    /// <summary>
    /// bulkTankEntry may be null. The volume unit then falls back to the tank's capacity unit, the
    /// reading and lot number stay null, and IsIgnoredInPlanning is false. bulkTank is dereferenced
    /// directly, so it must not be null.
    /// </summary>
    public static CollectBulkDeliveryDetailsOptions From(
        BulkTank bulkTank,
        BulkTankEntry bulkTankEntry)
        => new()
        {
            ProductCodeName = bulkTank.ProductCode?.Name,
            MaxCapacity = bulkTank.MaxCapacity,
            MaxCapacityUnitOfMeasure = bulkTank.MaxCapacityUnitOfMeasure,
            VolumeUnitOfMeasure = bulkTankEntry?.VolumeUnitOfMeasure ?? bulkTank.MaxCapacityUnitOfMeasure,
            VolumeReading = bulkTankEntry?.VolumeReading,
            LotNumber = bulkTankEntry?.LotNumber,
            IsIgnoredInPlanning = bulkTankEntry?.IsIgnoredInPlanning ?? false
        };
}
