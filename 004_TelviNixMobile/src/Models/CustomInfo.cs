/*
 * Holds one custom value attached to an item and turns it into display text. GetValue fetches the
 * CustomInfoType for TypeId through the IoC container and formats Value by its DataType. Option
 * lists show the option name for a stored id, and dates are reparsed by the kind their format
 * string gives. Booleans use the type's labels, and decimals are reparsed in invariant culture.
 * Anything that matches none of these is shown as stored.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class CustomInfo
    {
        /// <summary>
        /// Named TypeId values, so code can pick entries by constant instead of by a bare number.
        /// </summary>
        public static class KnownTypes
        {
            public const int ProperShippingName = 51;
            public const int PackingGroup = 52;
            public const int ReportableQuantity = 53;
            public const int Package = 54;
            public const int TotalWeight = 55;
            public const int PackQuantity = 57;
            public const int RequireSameBarcodeOnChangeBarcodeActions = 126;
            public const int ErGuideNumber = 138;
            public const int FillByMethod = 150;
            public const int RequiresDangerousGoodsDeclaration = 158;
            public const int EmptyWeight = 231;
            public const int MaxContainerCapacity = 275;
            public const int ExpirationToleranceForDelivery = 239;
            public const int ExpirationToleranceForTransfer = 240;
            public const int SpecialPermitNumber = 248;
            public const int IsSortTripDoneInExternalSystem = 285;
            public const int CustomerTaxId = 302;
            public const int IgnorePlusForOverfillAssetFamily = 310;
            public const int IgnorePlusForOverfillAssetType = 311;
            public const int SalesPointIdentifier = 316;
            public const int DeliveryCounter = 317;
            public const int LotLabelZplOverride = 331;
            public const int ItemNumberForBulkFills = 347;
            public const int EmptyDeliveryAllowed = 350;
            public const int DifferenceReasonNotRequiredProductCode = 355;
            public const int DifferenceReasonNotRequiredHardGood = 356;
            public const int DifferenceReasonNotRequiredServiceProductCode = 357;
            public const int TransporterCompanyName = 358;
            public const int SippCustomerCode = 359;
            public const int TransporterTaxId = 360;
            public const int VehiclePlate = 361;
            public const int CustomerPortalOrderCreatedEmailRecipients = 363;
            public const int FillCustomAssetInfoTypes = 367;
            public const int IsFullyTrackedBypassedForLocations = 371;
            public const int SifenUomCode = 411;
        }

        public static class FillByMethods
        {
            public const string Pressure = "Pressure";
            public const string VariableVolume = "Variable Volume";
            public const string VariableWeight = "Variable Weight";
        }

        public int Id { get; set; }

        public int ItemId { get; set; }

        public int TypeId { get; set; }

        public string Value { get; set; }

        public bool? BooleanValue { get; set; }

        /// <summary>
        /// Null when Value is null or not a whole number, such as "3.5". Computed, so it is not
        /// serialized.
        /// </summary>
        [JsonIgnore]
        public int? IntegerValue => int.TryParse(Value, out var value) ? value : (int?)null;

        /// <summary>
        /// Formatted by the type's data type. RawValueOrId skips formatting and returns Value as
        /// stored, which for option lists is the option id.
        /// </summary>
        [JsonIgnore]
        public string DisplayValue => GetValue(false);

        [JsonIgnore]
        public string RawValueOrId => GetValue(true);

        /// <summary>
        /// A new Lazy is built on every read, so each formatting call resolves the repository and
        /// fetches the type again. Nothing is kept between calls.
        /// </summary>
        private Lazy<CustomInfoType> CustomInfoType => new(() => IoC.Resolve<CustomInfoTypeRepository>().Get(TypeId));

        /// <summary>
        /// Resolved from the container only on first use, at most once per instance.
        /// </summary>
        private readonly Lazy<CustomInfoOptionsRepository> customInfoOptionsRepository = new(IoC.Resolve<CustomInfoOptionsRepository>);

        private string GetValue(bool useRawValueOrId)
        {
            // Raw requests and empty values skip every lookup and return Value unchanged.
            if (useRawValueOrId || Value.DoesNotHaveValue())
            {
                return Value;
            }

            var customInfoType = this.CustomInfoType.Value;

            // An unknown type id leaves nothing to format by, so the stored string is shown.
            if (customInfoType == null)
            {
                return Value;
            }

            if (customInfoType.DataType == CustomInfoDataTypes.OptionList)
            {
                var options = customInfoOptionsRepository.Value.GetOptionsByTypeId(TypeId);
                // Ids are compared as text, so Value "12" matches the option whose Id is 12. If
                // nothing matches, or the Id is zero or less, the code falls through and the
                // stored id is shown.
                var option = options?.FirstOrDefault(o => o.Id.ToString().Equals(Value));

                if (option?.Id > 0)
                {
                    return option.DisplayName;
                }
            }

            if (customInfoType.DataType == CustomInfoDataTypes.Date)
            {
                // Only the three listed kinds are reformatted, and any other kind falls through to
                // the raw Value. Month-year and week-year give null when Value does not parse.
                switch (customInfoType.FormatString.GetDateKindFromFormatString())
                {
                    case DateKind.DateTime:
                        return Value.ParseAsInvariantDateTime().ToShortDateStringZero(System.Globalization.CultureInfo.InvariantCulture);
                    case DateKind.MonthYear:
                        return Value.ParseAsMonthYear()?.ToShortDateString();
                    case DateKind.WeekYear:
                        return Value.ParseAsWeekYear()?.ToDisplayString();
                }
            }

            if (customInfoType.DataType == CustomInfoDataTypes.Boolean)
            {
                return customInfoType.GetBooleanDisplayString(Value.ToBoolean());
            }

            // NumberStyles.Any with invariant culture reads "1,234.50" the same on every device.
            // Text that fails to parse is returned as stored.
            if (customInfoType.DataType == CustomInfoDataTypes.Decimal
                && decimal.TryParse(Value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out var rawValue))
            {
                return rawValue.Normalize();
            }

            return Value;
        }
    }
}
