/*
 * A decimal value with an optional unit, shown as the normalized value followed by a space and the
 * unit code when a unit is set.
 */
using Newtonsoft.Json;
using System;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class Measurement
    {
        public decimal Value { get; set; }
        public UnitOfMeasure UnitOfMeasure { get; set; }

        [JsonIgnore]
        public string FormattedString
        {
            get => UnitOfMeasure != null
                    ? Value.Normalize() + " " + UnitOfMeasure.Code
                    : Value.Normalize();
        }
    }
}
