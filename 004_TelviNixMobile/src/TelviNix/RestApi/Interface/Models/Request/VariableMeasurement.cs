/*
 * A decimal measurement paired with the unit of measure it is in.
 */
namespace TelviNix.RestApi.Interface.Models.Request;

public class VariableMeasurement
{
    public decimal Value { get; set; }

    public UnitOfMeasureExistsRequest UnitOfMeasure { get; set; }
}
