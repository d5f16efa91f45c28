/*
 * Describes a measurement entry prompt: its title, label, decimal precision and the
 * unit-of-measure types the user may pick from. Static factories build presets for volume, weight,
 * pressure and temperature, plus a combined volume-or-weight preset.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectMeasurementOptions : IControllerOptions
{
    public string Title { get; set; }
    public string ContextTitle { get; set; }
    public string Label { get; set; }
    public DecimalPrecision Precision { get; set; }
    /// <summary>
    /// Holds unit-of-measure type ids from UnitOfMeasureTypeIds. The factories leave it null when
    /// no unit is to be collected.
    /// </summary>
    public int[] UnitOfMeasureTypes { get; set; }
    public UnitOfMeasureDataTypes DataType { get; set; }
    public bool SetUnitOfMeasureToDefault { get; set; }
    public int? ConvertibleToUomId { get; set; }
    public List<(string Key, string Value)> Data { get; set; }

    /// <summary>
    /// With collectUnitOfMeasurement false, UnitOfMeasureTypes is null and
    /// SetUnitOfMeasureToDefault is false, so no unit type is offered. With true, only the volume
    /// type id is listed and the default unit is applied. Only this factory also takes a target
    /// unit id and a context title, both null unless passed.
    /// </summary>
    public static CollectMeasurementOptions Volume(bool collectUnitOfMeasurement, int? convertibleToUomId = null, string contextTitle = null) => new()
    {
        Title = LocalizableStrings.SetVolumeTitle,
        ContextTitle = contextTitle,
        Label = LocalizableStrings.LabelVolume,
        Precision = DecimalPrecision.Volume,
        UnitOfMeasureTypes = collectUnitOfMeasurement ? [UnitOfMeasureTypeIds.Volume] : null,
        SetUnitOfMeasureToDefault = collectUnitOfMeasurement,
        ConvertibleToUomId = convertibleToUomId
    };

    public static CollectMeasurementOptions Weight(bool collectUnitOfMeasurement) => new()
    {
        Title = LocalizableStrings.CollectWeightTitle,
        Label = LocalizableStrings.LabelWeight,
        Precision = DecimalPrecision.Weight,
        UnitOfMeasureTypes = collectUnitOfMeasurement ? [UnitOfMeasureTypeIds.Weight] : null,
        SetUnitOfMeasureToDefault = collectUnitOfMeasurement
    };

    /// <summary>
    /// Because this is a property, each read builds a new instance, so one caller's changes do not
    /// reach another. It sets no title or label, lists weight before volume, and uses volume
    /// precision for both.
    /// </summary>
    public static CollectMeasurementOptions VolumeOrWeight => new()
    {
        Precision = DecimalPrecision.Volume,
        UnitOfMeasureTypes =
        [
            UnitOfMeasureTypeIds.Weight,
            UnitOfMeasureTypeIds.Volume
        ]
    };

    public static CollectMeasurementOptions Pressure(bool collectUnitOfMeasurement) => new()
    {
        Title = LocalizableStrings.CollectPressureTitle,
        Label = LocalizableStrings.LabelPressure,
        Precision = DecimalPrecision.Pressure,
        UnitOfMeasureTypes = collectUnitOfMeasurement ? [UnitOfMeasureTypeIds.Pressure] : null,
        SetUnitOfMeasureToDefault = collectUnitOfMeasurement
    };

    public static CollectMeasurementOptions Temperature(bool collectUnitOfMeasurement) => new()
    {
        Title = LocalizableStrings.CollectTemperatureTitle,
        Label = LocalizableStrings.LabelTemperature,
        Precision = DecimalPrecision.Temperature,
        UnitOfMeasureTypes = collectUnitOfMeasurement ? [UnitOfMeasureTypeIds.Temperature] : null,
        SetUnitOfMeasureToDefault = collectUnitOfMeasurement
    };
}
