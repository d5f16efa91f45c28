using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models;

public class BulkDeliveryInfo
{
  /// <summary>
  /// If set, will associate this volume reading with uploaded action
  /// </summary>
  public IVolumeReading VolumeReading { get; set; }

  public UnitOfMeasure UnitOfMeasure { get; set; }

  /// <summary>
  /// If true, after the action has been uploaded, we'll mark this allocation as ignored in planning
  /// </summary>
  public bool IsIgnoredInPlanning { get; set; }

  /// <summary>
  /// Lot number recorded with the bulk delivery.
  /// </summary>
  public string LotNumber { get; set; }
}
