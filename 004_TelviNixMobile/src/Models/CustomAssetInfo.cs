using System;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// One custom property value of an asset. Value holds the stored text; for a property picked
    /// from options OptionId points at the option chosen.
    /// </summary>
    public class CustomAssetInfo
    {
        public int TypeId { get; set; }
        public string TypeName { get; set; }
        public string Value { get; set; }
        public int? OptionId { get; set; }
        public int? UnitOfMeasureId { get; set; }

        /// <summary>
        /// The chosen option's display name, or the stored value when there is no option.
        /// </summary>
        public string DisplayValue => GetOption()?.DisplayName ?? Value;

        /// <summary>
        /// True for "true" in any case and for "1".
        /// </summary>
        public bool ValueIsTrue => Value.HasValue() && Value.ToBoolean(true);

        /// <summary>
        /// Null when no option was chosen or the option is not in the reference data.
        /// </summary>
        public CustomAssetInfoOption GetOption()
        {
            return OptionId.HasValue ? IoC.Resolve<CustomAssetInfoOptionsRepository>().Get(OptionId.Value) : null;
        }

        /// <summary>
        /// A property flags its asset for the action when a sub-action rule of the action names
        /// its type and its value is true.
        /// </summary>
        public bool IsFlaggingAssetFor(BaseAction action)
        {
            return ValueIsTrue && (action.CustomAssetInfoTypeSubActionRulesForAction?.Any(rule => rule.CustomAssetInfoTypeId == TypeId) ?? false);
        }

        /// <summary>
        /// True when the stored value is the given text, ignoring case.
        /// </summary>
        public bool ValueEquals(string value) => string.Equals(Value, value, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A copy with the same type, value, option and unit, so two assets do not share one object.
        /// </summary>
        public CustomAssetInfo Clone() => (CustomAssetInfo)MemberwiseClone();

        public DateTime? ValueAsDateTime()
        {
            return Value.ParseAsInvariantDateTime();
        }

        public decimal ValueAsDecimalOrDefault(decimal defaultValue)
        {
            return Value.ToInvariantNullableDecimal() ?? defaultValue;
        }

        /// <summary>
        /// Null when the value is not an invariant-culture number; the unit is looked up when set.
        /// </summary>
        public Measurement ValueAsMeasurement()
        {
            var decimalValue = Value.ToInvariantNullableDecimal();
            if (!decimalValue.HasValue)
            {
                return null;
            }

            return new Measurement
            {
                Value = decimalValue.Value,
                UnitOfMeasure = UnitOfMeasureId.HasValue ? IoC.Resolve<IUnitOfMeasureRepository>().Get(UnitOfMeasureId.Value) : null
            };
        }
    }
}
