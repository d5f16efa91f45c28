/*
 * Plain settable data that links an empty product code to its full counterpart, along with
 * capacity, pressure and temperature measurements and an optional expiry day count; it has no
 * logic.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

public class ProductCodeMapValue
{
    public ProductCode EmptyProductCode { get; set; }
    public CustomAssetInfoOption Capacity { get; set; }
    public ProductCode FullProductCode { get; set; }
    public Measurement Pressure { get; set; }
    public int? DaysToExpire { get; set; }
    public Measurement FinalPressure { get; set; }
    public Measurement FillTemperature { get; set; }
}
