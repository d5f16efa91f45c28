/*
 * Holds one field of a dynamic form: its raw Value, an optional separate display text, order,
 * control type, keypad action and unit. It can also turn the value into a Measurement that carries
 * that unit.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using System.ComponentModel.DataAnnotations;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Core.Services;

namespace TelviNix.Mobile.UI.Actions;

public class DynamicFormFieldValue
{
    private string displayValue;

    public string DisplayValue
    {
        // Falls back to Value when no display text has been set, so a field filled only through
        // Value still shows that text; assigning null restores the fallback.
        get { return displayValue ?? Value; }
        set { displayValue = value; }
    }

    public string Value { get; set; }
    public bool HasBeenSet { get; set; }
    public int CustomAssetInfoTypeId { get; set; }
    public string FieldName { get; set; }
    public string SuffixLabel { get; set; }
    public bool IsVersionedCustomAssetInfo { get; set; }
    public DynamicFormControlType FormControlType { get; set; }
    public KeypadActions KeypadAction { get; set; }
    public int Order { get; set; }
    public UnitOfMeasure UnitOfMeasure { get; set; }
    public bool IsAdHocField { get; set; }
    public int CustomInfoTypeId { get; set; }

    public Measurement ToMeasurement()
    {
        if (Value.DoesNotHaveValue())
            return null;

        // The unit is attached only after the text converts to a number; text that does not
        // convert yields null rather than a zero Measurement, so callers must check for null.
        var decimalValue = Value.ToInvariantNullableDecimal();
        if (!decimalValue.HasValue)
        {
            return null;
        }

        return new Measurement
        {
            Value = decimalValue.GetValueOrDefault(),
            UnitOfMeasure = UnitOfMeasure
        };
    }
}
