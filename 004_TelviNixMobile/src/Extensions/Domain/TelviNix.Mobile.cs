/*
 * Domain helpers for the mobile client: JSON round-tripping with shared Newtonsoft settings,
 * order-item merging and quantity splitting, identifier scrubbing, barcode and RFID scan gating,
 * and dynamic-form rules. Every JSON entry point gets its settings from GetSettings, which first
 * registers a TypeConverter so (int, decimal) tuple keys can be read back, and which always adds
 * PointFJsonConverter. The order-item helpers keep at most one OrderItem per product code, and
 * AddOrMerge is what keeps that rule. Device configuration and services are resolved through IoC,
 * either at call time or at construction, depending on the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ServiceStack;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using Microsoft.Maui.Graphics;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;


namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Central place for JSON settings, so typed and plain payloads both carry the same PointF
    /// handling and tuple converter registration.
    /// </summary>
    public static class JsonExtensions
    {
        /// <summary>
        /// Process-wide flag that makes the TypeDescriptor registration run at most once. It is
        /// never reset.
        /// </summary>
        private static bool init;

        public static T DeserializeToObject<T>(this string s) where T : class =>
            !s.DoesNotHaveValue() ? Newtonsoft.Json.JsonConvert.DeserializeObject<T>(s, GetSettings()) : null;

        /// <summary>
        /// Non-generic variant for callers that only know the target Type at run time. Like the
        /// generic form, it returns null instead of parsing when DoesNotHaveValue reports the input
        /// empty.
        /// </summary>
        public static object DeserializeToObject(this string s, Type type) =>
            !s.DoesNotHaveValue() ? Newtonsoft.Json.JsonConvert.DeserializeObject(s, type, GetSettings()) : null;

        /// <summary>
        /// Uses TypeNameHandling.Auto, so objects whose run-time type differs from the declared
        /// type get a $type entry that DeserializeToObject needs to rebuild them.
        /// </summary>
        public static string ToJson(this object o) => o.NullOr(obj => Newtonsoft.Json.JsonConvert.SerializeObject(obj, GetSettings()));

        public static string ToPlainJson(this object o) => o.NullOr(obj => Newtonsoft.Json.JsonConvert.SerializeObject(obj, GetPlainSettings()));

        public static T DeserializeFromPlainJson<T>(this string s) where T : class =>
            !s.DoesNotHaveValue() ? Newtonsoft.Json.JsonConvert.DeserializeObject<T>(s, GetPlainSettings()) : null;

        /// <summary>
        /// Builds on a fresh GetSettings instance, so switching off type names here never affects
        /// the settings other calls get.
        /// </summary>
        private static Newtonsoft.Json.JsonSerializerSettings GetPlainSettings()
        {
            var jsonSerializerSettings = GetSettings();

            // Plain JSON carries no $type metadata, so it suits payloads read by code that does
            // not share these .NET types.
            jsonSerializerSettings.TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None;

            return jsonSerializerSettings;
        }

        /// <summary>
        /// Returns a new settings object on every call, which lets callers such as GetPlainSettings
        /// change it freely.
        /// </summary>
        private static Newtonsoft.Json.JsonSerializerSettings GetSettings()
        {
            // Must run before any (int, decimal) value is deserialized, because the converter it
            // registers is only seen through TypeDescriptor.
            InitTypeConvertors();

            return new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto,
                Converters = { new PointFJsonConverter() }
            };
        }

        private static void InitTypeConvertors()
        {
            if (init)
                return;

            // Newtonsoft falls back to a type's TypeConverter for non-primitive dictionary keys,
            // and such keys are written with the tuple's ToString form, for example "(1, 2.5)".
            TypeDescriptor.AddAttributes(typeof((int, decimal)), new TypeConverterAttribute(typeof(ValueTupleConverter<int, decimal>)));

            init = true;
        }
    }

    /// <summary>
    /// Turns a tuple's string form back into a two-value tuple. Only string sources are accepted.
    /// Anything else goes to the base TypeConverter.
    /// </summary>
    public class ValueTupleConverter<T1, T2> : TypeConverter where T1 : struct where T2 : struct
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Splits on parentheses and comma and drops empty pieces. "(1, 2.5)" gives "1" and "
            // 2.5".
            var parts = ((string)value)?.Split(new[] { '(', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);

            // Each piece is read as a JSON literal, so " 2.5" becomes 2.5m and "1" becomes 1.
            // Taking First and Last ignores anything in between.
            return (Newtonsoft.Json.JsonConvert.DeserializeObject<T1>(parts.First()), Newtonsoft.Json.JsonConvert.DeserializeObject<T2>(parts.Last()));
        }
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Finds other line items on the same load that share a product with a given item.
    /// </summary>
    public static class LoadLineItemExtensions
    {
        /// <summary>
        /// Asset lines match on ProductCode.Id. Equals excludes the reference item itself, so a
        /// list holding only that item yields nothing.
        /// </summary>
        public static IEnumerable<LoadLineItem> MatchingAssetLineItems(this IEnumerable<LoadLineItem> lineItems, LoadLineItem lineItem) =>
            lineItems.Where(li => li.IsAssetLineItem
                && !li.Equals(lineItem)
                && li.ProductCode.Id == lineItem.ProductCode.Id);

        /// <summary>
        /// Same rule for hard-goods lines, keyed on HardGoodProductCode.Id instead.
        /// </summary>
        public static IEnumerable<LoadLineItem> MatchingHardGoodLineItems(this IEnumerable<LoadLineItem> lineItems, LoadLineItem lineItem) =>
            lineItems.Where(li => li.IsHardGoodsLineItem
                && !li.Equals(lineItem)
                && li.HardGoodProductCode.Id == lineItem.HardGoodProductCode.Id);
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    public static class MapperExtensions
    {
        /// <summary>
        /// Maps every element with ServiceStack's ConvertTo and materializes the results at once,
        /// so the source is enumerated a single time.
        /// </summary>
        public static TTo[] ConvertAll<TTo>(this IEnumerable<object> sourceItems) => sourceItems.Select(g => g.ConvertTo<TTo>()).ToArray();
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Quantity and merge rules for order items. A product is identified by whichever of its
    /// ProductCode, HardGoodProductCode or ServiceProductCode is set, checked in that order.
    /// </summary>
    public static class OrderItemExtensions
    {
        public static IEnumerable<IProductQuantity> ToProductQuantities(this IEnumerable<OrderItem> sourceList)
        {
            if (sourceList.None())
                return Enumerable.Empty<IProductQuantity>();

            // Items with no quantity at all are dropped. ToList keeps the two passes below from
            // re-enumerating the caller's sequence.
            var items = sourceList.Where(oi => oi.HasAnyQuantity).ToList();

            var shipQuantities = items.GetQuantities(true);

            var returnQuantities = items.GetQuantities(false);

            // Ship entries always come before return entries. An item with both a ship and a
            // return quantity yields two ProductQuantity records.
            return Enumerable.Concat(shipQuantities, returnQuantities);
        }

        private static IEnumerable<IProductQuantity> GetQuantities(this IEnumerable<OrderItem> sourceList, bool isShip) => sourceList
            .Where(i => i.HasDirectionQuantity(isShip))
            .Select(i => i.MapQuantity(isShip));

        /// <summary>
        /// Keeps items whose product differs from the given product on any code that product has
        /// set. With ProductCode 5, items coded 5 are removed, while 7 and items with no product
        /// stay. A null product keeps nothing, and a null list gives an empty sequence.
        /// </summary>
        public static IEnumerable<OrderItem> ExceptProduct(this IEnumerable<OrderItem> items, Product product) =>
            items?.Where(i => product?.ProductCode != null && product.ProductCode.Id != i.Product?.ProductCode?.Id
                            || product?.HardGoodProductCode != null && product.HardGoodProductCode.Id != i.Product?.HardGoodProductCode?.Id
                            || product?.ServiceProductCode != null && product.ServiceProductCode.Id != i.Product?.ServiceProductCode?.Id
            )
            ?? Enumerable.Empty<OrderItem>();

        private static IProductQuantity MapQuantity(this OrderItem i, bool isShip) => new ProductQuantity
        {
            Product = i.Product,
            IsShip = isShip,
            Quantity = i.GetDirectionQuantity(isShip)
        };

        /// <summary>
        /// Single-item convenience overload. It always uses the default listPreordered of false.
        /// </summary>
        public static void AddOrMerge(this List<OrderItem> existingItems, OrderItem newItem, Action<OrderItem> onMergeAction = null) =>
            existingItems.AddOrMerge(new[] { newItem }, onMergeAction);

        /// <summary>
        /// Merges quantities into an existing item with the same product, or adds the new item.
        /// Merged items are later taken out and passed to Head, and onMergeAction fires once per
        /// merge.
        /// </summary>
        public static void AddOrMerge(this List<OrderItem> existingItems, IEnumerable<OrderItem> newItems, Action<OrderItem> onMergeAction = null, bool listPreordered = false)
        {
            if (newItems is null)
                return;

            // Merged items are collected and moved only after the loop, so the list is not
            // reshuffled while later new items are still being matched against it.
            var itemsToRePrioritize = new List<OrderItem>();
            foreach (var newItem in newItems)
            {
                if (newItem.Product is null)
                    continue;

                // Matching relies on SingleOrDefault, so the list must never hold two items with
                // the same code. Merging instead of adding is what keeps that true.
                var existingForMerge = existingItems.GetExistingFor(newItem.Product);
                if (existingForMerge is not null)
                {
                    existingForMerge.ShipQuantity += newItem.ShipQuantity;
                    existingForMerge.ReturnQuantity += newItem.ReturnQuantity;
                    itemsToRePrioritize.Add(existingForMerge);

                    onMergeAction?.Invoke(existingForMerge);
                }
                else if (listPreordered)
                {
                    existingItems.Add(newItem);
                }
                else
                {
                    // When listPreordered is false, each unmatched new item is handed to Head
                    // rather than appended, so the caller's order is not kept.
                    existingItems.Head(newItem);
                }
            }

            // Remove followed by Head moves each merged item. Items merged several times appear in
            // this list once per merge.
            foreach (var orderItem in itemsToRePrioritize)
            {
                existingItems.Remove(orderItem);
                existingItems.Head(orderItem);
            }
        }

        /// <summary>
        /// Picks the single existing item keyed by the new product's first non-null code. A product
        /// with no codes never merges.
        /// </summary>
        private static OrderItem GetExistingFor(this List<OrderItem> existingItems, Product product)
        {
            // SingleOrDefault throws InvalidOperationException if two existing items share this
            // code.
            if (product.ProductCode is not null)
                return existingItems.SingleOrDefault(i => i.Product?.ProductCode?.Id == product.ProductCode.Id);

            if (product.HardGoodProductCode is not null)
                return existingItems.SingleOrDefault(i => i.Product?.HardGoodProductCode?.Id == product.HardGoodProductCode.Id);

            if (product.ServiceProductCode is not null)
                return existingItems.SingleOrDefault(i => i.Product?.ServiceProductCode?.Id == product.ServiceProductCode.Id);

            return null;
        }

        /// <summary>
        /// Ship quantities are decimal and return quantities are int, so the two totals have
        /// different types.
        /// </summary>
        public static decimal ShipQuantity(this IEnumerable<OrderItem> items) => items.Sum(i => i.ShipQuantity);

        public static int ReturnQuantity(this IEnumerable<OrderItem> items) => items.Sum(i => i.ReturnQuantity);
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Stores a PointF as a compact "X, Y" string and reads it back. It also accepts an {X, Y}
    /// object, and a null token gives PointF's default value.
    /// </summary>
    public class PointFJsonConverter : Newtonsoft.Json.JsonConverter<PointF>
    {
        /// <summary>
        /// Parsing tolerates padding, a sign, decimals and exponents. Thousands separators are
        /// allowed by the style, but a comma in a number adds a third part and is rejected before
        /// parsing.
        /// </summary>
        private const System.Globalization.NumberStyles ParseStyle =
            System.Globalization.NumberStyles.AllowLeadingWhite
            | System.Globalization.NumberStyles.AllowTrailingWhite
            | System.Globalization.NumberStyles.AllowLeadingSign
            | System.Globalization.NumberStyles.AllowDecimalPoint
            | System.Globalization.NumberStyles.AllowThousands
            | System.Globalization.NumberStyles.AllowExponent;

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="Newtonsoft.Json.JsonReader" /> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="hasExistingValue">Whether an existing value was found.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">
        /// Thrown when the JSON token type is unexpected or the PointF string is invalid.
        /// </exception>
        public override PointF ReadJson(Newtonsoft.Json.JsonReader reader,
                                        Type objectType,
                                        PointF existingValue,
                                        bool hasExistingValue,
                                        Newtonsoft.Json.JsonSerializer serializer)
        {
            // Accepts the string form this converter writes, an object form with X and Y
            // properties, or null. Any other token fails with the JSON path in the message.
            switch (reader.TokenType)
            {
                case Newtonsoft.Json.JsonToken.String:
                    return ParsePointF((string)reader.Value);

                case Newtonsoft.Json.JsonToken.StartObject:
                    return ReadPointFromObject(reader);

                // Returns default without advancing the reader, since a null token is a single
                // token.
                case Newtonsoft.Json.JsonToken.Null:
                    return default;

                default:
                    throw new Newtonsoft.Json.JsonSerializationException($"Unexpected token {reader.TokenType} when parsing PointF at path '{reader.Path}'.");
            }
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The <see cref="Newtonsoft.Json.JsonWriter" /> to write to.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, PointF value, Newtonsoft.Json.JsonSerializer serializer)
        {
            // Invariant culture keeps the decimal point a dot, so the ", " separator cannot be
            // confused with a decimal comma. PointF(1.5, 2) is written as "1.5, 2".
            writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0}, {1}", value.X, value.Y));
        }

        /// <summary>
        /// Parses a string to a PointF.
        /// </summary>
        private static PointF ParsePointF(string s)
        {
            if (s.DoesNotHaveValue()) return default;

            // "1.5, 2" splits into "1.5" and " 2". Trimming then gives x = 1.5 and y = 2.
            var parts = s.Split(',');
            if (parts.Length != 2)
                throw new Newtonsoft.Json.JsonSerializationException($"Invalid PointF string '{s}'.");

            // A part that is not a number throws FormatException here, not
            // JsonSerializationException.
            var x = float.Parse(parts[0].Trim(), ParseStyle, CultureInfo.InvariantCulture);
            var y = float.Parse(parts[1].Trim(), ParseStyle, CultureInfo.InvariantCulture);
            return new PointF(x, y);
        }

        /// <summary>
        /// Reads a PointF from an object.
        /// </summary>
        private static PointF ReadPointFromObject(Newtonsoft.Json.JsonReader reader)
        {
            // Missing X or Y properties leave that coordinate at 0.
            float x = 0, y = 0;
            while (reader.Read())
            {
                if (reader.TokenType == Newtonsoft.Json.JsonToken.EndObject)
                    break;

                if (reader.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
                {
                    var propertyName = (string)reader.Value;
                    // Moves onto the property's value. Names are compared case-insensitively, and
                    // properties other than X and Y are ignored.
                    reader.Read();
                    if (string.Equals(propertyName, "X", StringComparison.OrdinalIgnoreCase))
                        x = Convert.ToSingle(reader.Value, CultureInfo.InvariantCulture);
                    else if (string.Equals(propertyName, "Y", StringComparison.OrdinalIgnoreCase))
                        y = Convert.ToSingle(reader.Value, CultureInfo.InvariantCulture);
                }
            }
            return new PointF(x, y);
        }
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    public static class PositionExtensions
    {
        /// <summary>
        /// Narrows the device location's double values to float, so very small fractional detail is
        /// lost. Only the clock time of the timestamp is kept, without its offset.
        /// </summary>
        public static Geolocation ToGeolocation(this Microsoft.Maui.Devices.Sensors.Location location) => new Geolocation
        {
            Accuracy = (float?)location.Accuracy,
            Altitude = (float?)location.Altitude,
            Latitude = (float)location.Latitude,
            Longitude = (float)location.Longitude,
            MeasurementDate = location.Timestamp.DateTime
        };
    }
}

namespace TelviNix.Mobile.DynamicForms
{
    /// <summary>
    /// Decides how a date field is validated. A device-level list of custom asset info type ids
    /// forces past-only dates and overrides the field's own setting.
    /// </summary>
    public class DateValidationModeSelector : IDateValidationModeSelector
    {
        private readonly DeviceConfig deviceConfig;

        /// <summary>
        /// The device config is captured once at construction, so later config changes are not seen
        /// by this instance.
        /// </summary>
        public DateValidationModeSelector(IDeviceConfigManager deviceConfigManager) { deviceConfig = deviceConfigManager.Current; }

        public Enums.DateValidationMode GetValidationMode(FormFieldConfig config, int customAssetInfoTypeId)
        {
            // With no configured ids, the form field's own setting decides.
            if (deviceConfig.CustomAssetInfoTypeIdsToRequireDatesInThePast.None())
                return CalculateDateValidateMode(config);

            // The setting is a comma-separated id list. With "3,7" and id 7, the date must lie in
            // the past. Any entry that is not a number makes Convert.ToInt32 throw.
            if (deviceConfig.CustomAssetInfoTypeIdsToRequireDatesInThePast.Split(',').Select(id => Convert.ToInt32(id)).Any(id => id == customAssetInfoTypeId))
                return Enums.DateValidationMode.DateMustBeInThePast;

            return CalculateDateValidateMode(config);
        }

        /// <summary>
        /// A field with no DateValidationMode set gets no date validation. Otherwise its stored
        /// value is cast to the enum.
        /// </summary>
        private Enums.DateValidationMode CalculateDateValidateMode(FormFieldConfig config) => !config.DateValidationMode.HasValue
            ? Enums.DateValidationMode.Disabled
            : (Enums.DateValidationMode)config.DateValidationMode;
    }
}

namespace TelviNix.Mobile.DynamicForms
{
    /// <summary>
    /// Pulls one value out of a compound barcode using a configured regular expression, and falls
    /// back to the whole scan.
    /// </summary>
    public class DynamicFormCompoundBarcodeService
    {
        private readonly string configCompoundScanPattern;

        private readonly IEventTracker eventTracker;

        public DynamicFormCompoundBarcodeService(string configCompoundScanPattern)
        {
            this.configCompoundScanPattern = configCompoundScanPattern;
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        public string ProcessCompoundScanPattern(string fieldName, string scannedValue)
        {
            try
            {
                // The pattern is compiled on every call, so a changed pattern string takes effect
                // on a new instance without caching concerns.
                var regex = new Regex(configCompoundScanPattern);
                var match = regex.Match(scannedValue);

                // The first capture group is the value kept. With pattern ^A(\d+)$ and scan "A123"
                // the result is "123". If group 1 exists but did not take part in the match, the
                // result is empty.
                if (match.Success && match.Groups.Count > 1)
                    return match.Groups[1].Value.Trim();
            }
            catch (RegexParseException ex)
            {
                // Errors are logged with the pattern, scan and field name. Processing then falls
                // through to returning the trimmed scan, so a bad pattern never blocks input.
                eventTracker.TrackException(ex, new Dictionary<string, string>
                {
                    { "CompoundScanPattern", configCompoundScanPattern },
                    { "ScannedValue", scannedValue },
                    { "FieldName", fieldName }
                });
            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex, new Dictionary<string, string>
                {
                    { "CompoundScanPattern", configCompoundScanPattern },
                    { "ScannedValue", scannedValue },
                    { "FieldName", fieldName }
                });
            }

            // Reached when there is no match, the pattern has no capture group, or an exception
            // was caught.
            return scannedValue.Trim();
        }
    }
}

namespace TelviNix.Mobile.DynamicForms
{
    /// <summary>
    /// Decides whether a dynamic-form condition holds for the current action by resolving the
    /// expression's variables from that action.
    /// </summary>
    public class DynamicFormExpressionMatchingService
    {
        private readonly UI.Actions.BaseAction action;
        public DynamicFormExpressionMatchingService(UI.Actions.BaseAction action)
        {
            this.action = action;
        }

        /// <summary>
        /// An empty or missing expression counts as satisfied, so fields without conditions are
        /// always shown or applied.
        /// </summary>
        public bool IsDynamicFormExpressionSatisfied(string expression)
        {
            if (expression.DoesNotHaveValue())
                return true;

            // These names, and FormData, are the only variables the callback answers for. Names
            // are matched case-insensitively.
            var materialVariables = new[] { "ActionId", "LocationId", "AssetTypeId", "AssetGroupId", "AssetCatId" };
            var serviceVariables = new[] { "FormData" };

            var engine = new ExpressionEvaluationEngine(materialVariables, serviceVariables)
            {
                Evaluate = (name, arg) =>
                {
                    if (name.Equals("FormData", StringComparison.OrdinalIgnoreCase))
                    {
                        // The FormData argument must be a numeric field id, or int.Parse throws. A
                        // field with no value is read as an empty string.
                        var formFieldId = int.Parse(arg);
                        return action.GetDynamicFormFieldValue(formFieldId)?.ValueOr(string.Empty) ?? string.Empty;
                    }

                    if (name.Equals("ActionId", StringComparison.OrdinalIgnoreCase))
                    {
                        return action.ActionId;
                    }

                    if (name.Equals("LocationId", StringComparison.OrdinalIgnoreCase))
                    {
                        // Missing action data is read as 0 rather than null, so comparisons
                        // against ids still evaluate.
                        return action.GetActionData<Location>(TelviNix.Mobile.UI.Actions.ActionDataType.Location)?.TId ?? 0;
                    }

                    if (name.Equals("AssetTypeId", StringComparison.OrdinalIgnoreCase))
                    {
                        return action.GetActionData<ProductCode>(TelviNix.Mobile.UI.Actions.ActionDataType.ProductCode)?.AssetTypeId ?? 0;
                    }

                    if (name.Equals("AssetGroupId", StringComparison.OrdinalIgnoreCase))
                    {
                        return action.GetActionData<ProductCode>(TelviNix.Mobile.UI.Actions.ActionDataType.ProductCode)?.AssetGroupId ?? 0;
                    }

                    if (name.Equals("AssetCatId", StringComparison.OrdinalIgnoreCase))
                    {
                        return action.GetActionData<ProductCode>(TelviNix.Mobile.UI.Actions.ActionDataType.ProductCode)?.AssetCategoryId ?? 0;
                    }

                    // Any other variable name resolves to null.
                    return null;
                }
            };

            return engine.IsSatisfied(expression);
        }
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Options for ScrubAlphaNumericId. IgnoreChars lists extra characters kept beside letters and
    /// digits.
    /// </summary>
    public class ScrubbingConfig
    {
        public bool SkipConvertingOsToZeroes { get; set; }

        public string IgnoreChars { get; set; }

        public bool SkipUpperCasing { get; set; }
    }

    public static class ScrubbingExtensions
    {
        /// <summary>
        /// Tag numbers are first unwrapped from URL-shaped scans, then scrubbed with the
        /// track-number options from device config.
        /// </summary>
        public static string ScrubAsTagNumber(this string trackNum)
        {
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            // Runs before scrubbing, because scrubbing would strip the URL punctuation needed to
            // find the parameter.
            trackNum = trackNum.ExtractAssetTagFromTagUri(deviceConfig.TagParamInUriTypeAssetTags);

            var config = new ScrubbingConfig
            {
                SkipConvertingOsToZeroes = deviceConfig?.SkipConvertingOsToZeroesInTrackNum ?? false,
                IgnoreChars = deviceConfig?.AdditionalCharactersAllowedInTrackNums ?? string.Empty,
                SkipUpperCasing = deviceConfig?.SkipUpperCasingTrackNums ?? false
            };

            return trackNum.ScrubAlphaNumericId(config);
        }

        /// <summary>
        /// When a parameter name is configured and the input is an http(s) URL, returns that
        /// parameter's value. A query of ?tag=A1 with name "tag" gives "A1". Non-URL input is
        /// returned trimmed.
        /// </summary>
        public static string ExtractAssetTagFromTagUri(this string trackNum, string tagParamInUriTypeAssetTags)
        {
            if (tagParamInUriTypeAssetTags.DoesNotHaveValue())
                return trackNum;

            trackNum = trackNum?.Trim();

            // Only http and https prefixes count as URLs, so other scans pass through unchanged.
            if (!trackNum.IsInUrlFormat())
                return trackNum;

            try
            {
                var url = new Uri(trackNum);
                
                // The parameter is looked up in the query first, then in a query placed after '?'
                // inside the fragment.
                var assetTag = System.Web.HttpUtility.ParseQueryString(url.Query)[tagParamInUriTypeAssetTags];
                if (!string.IsNullOrEmpty(assetTag))
                {
                    return assetTag;
                }

                // Handles URLs that carry their query after the '#' fragment marker.
                if (!string.IsNullOrEmpty(url.Fragment))
                {
                    var fragment = url.Fragment.TrimStart('#');
                    var queryStartIndex = fragment.IndexOf('?');
                    if (queryStartIndex >= 0)
                    {
                        assetTag = System.Web.HttpUtility.ParseQueryString(fragment.Substring(queryStartIndex + 1))[tagParamInUriTypeAssetTags];
                        if (!string.IsNullOrEmpty(assetTag))
                        {
                            return assetTag;
                        }
                    }
                }
                
                // A URL without the parameter yields an empty string, not the URL itself, so the
                // URL text is never stored as a tag.
                return string.Empty;
            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Prefix test only, case-insensitive. It does not check that the rest is a well-formed
        /// URI.
        /// </summary>
        public static bool IsInUrlFormat(this string inputString)
        {
            if (inputString == null)
            {
                return false;
            }

            return inputString.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                   inputString.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same scrubbing as tag numbers, but driven by the cross-reference settings and with no
        /// URL unwrapping.
        /// </summary>
        public static string ScrubAsSerialNumber(this string crossRef)
        {
            var deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            var config = new ScrubbingConfig
            {
                SkipConvertingOsToZeroes = deviceConfig?.SkipConvertingOsToZeroesInCrossRefs ?? false,
                IgnoreChars = deviceConfig?.AdditionalCharactersAllowedInCrossRefs ?? string.Empty,
                SkipUpperCasing = deviceConfig?.SkipUpperCasingCrossRefs ?? false
            };

            return crossRef.ScrubAlphaNumericId(config);
        }

        /// <summary>
        /// Null stays null. With default options, "ab-o1" becomes "AB-O1", then "AB-01", then
        /// "AB01". With IgnoreChars "-" the result is "AB-01".
        /// </summary>
        private static string ScrubAlphaNumericId(this string input, ScrubbingConfig config)
        {
            if (input == null)
            {
                return null;
            }

            // A null config or unset flags mean the input is uppercased.
            if (config?.SkipUpperCasing != true)
            {
                input = input.ToUpper();
            }

            // Only uppercase O is replaced. If uppercasing is skipped, a lowercase o stays.
            if (config?.SkipConvertingOsToZeroes != true)
            {
                input = Regex.Replace(input, @"[O]", "0");
            }

            // IgnoreChars is inserted as-is into the character class of kept characters.
            input = Regex.Replace(input, "[^a-zA-Z0-9" + config?.IgnoreChars + "]", string.Empty);

            return input;
        }
    }
}

namespace TelviNix.Mobile.Enums
{
    /// <summary>
    /// Decides whether a hardware barcode scan is accepted. Always and Never are fixed, and any
    /// other value defers to the user's preference.
    /// </summary>
    public static class BarcodeHardwareScanAcceptanceExtensions
    {
        public static bool CanScan(this BarcodeHardwareScanAcceptance acceptance, IPreferencesManager preferencesManager = null)
        {
            if (acceptance == BarcodeHardwareScanAcceptance.Always)
            {
                return true;
            }

            if (acceptance == BarcodeHardwareScanAcceptance.Never)
            {
                return false;
            }

            // Callers may pass a preferences manager. Otherwise one is resolved at call time.
            return (preferencesManager ?? IoC.Resolve<IPreferencesManager>()).PrefersHardwareScanner;
        }
    }
}

namespace TelviNix.Mobile.Enums
{
    public static class RfidScanAcceptanceExtensions
    {
        /// <summary>
        /// Every value except Never allows RFID scanning.
        /// </summary>
        public static bool CanScan(this RfidScanAcceptance acceptance)
        {
            return acceptance != RfidScanAcceptance.Never;
        }
    }
}

namespace TelviNix.Mobile.Extensions.Domain
{
    /// <summary>
    /// Classifies service errors by ErrorCode. A null exception or null result from a check reads
    /// as false because of the == true comparison.
    /// </summary>
    public static class WebServiceExceptionExtensions
    {
        public static bool IndicatesUserExpired(this ServiceStack.WebServiceException webServiceException) => webServiceException?.ErrorCode.IsInvalidOrExpiredAuthError() == true;

        public static bool IndicatesUserLockedOut(this ServiceStack.WebServiceException webServiceException) => webServiceException?.ErrorCode.IsUserLockedOutError() == true;

        public static bool IndicatesUserUnauthorized(this ServiceStack.WebServiceException webServiceException) => webServiceException?.ErrorCode.IsUnauthorizedError() == true;
    }
}
