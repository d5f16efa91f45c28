/*
 * Splits product codes into a CompositeProductCode using configured regular expressions and caches
 * the result per product code id. CreateFrom copies the patterns, the parse culture and two
 * ownership identifiers from DeviceConfig; the identifiers are private, so that method is the only
 * way to set them. CreateCompositeProductCode takes the core name and capacity from the code's
 * name and the description and unit from its description, parses the capacity with the configured
 * culture, and infers ownership by finding an identifier in the name.
 * GetCoreProductCodeNameOrFallback wraps this to give a display name that falls back to the raw
 * name.
 */
using Newtonsoft.Json;
using System.Globalization;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using StringComparison = System.StringComparison;

namespace TelviNix.Mobile.Models;

public class CompositeProductCodeConfiguration
{
    /// <summary>
    /// Keyed by ProductCode.Id; an entry is built once and reused, so pattern changes made after
    /// the first call for an id are not seen for that id.
    /// </summary>
    private readonly Dictionary<int, CompositeProductCode> compositeProductCodeMap = new();
    private string companyOwnershipIdentifier;
    private string customerOwnershipIdentifier;

    public string CoreProductCodeNameRegularExpression { get; set; }
    public string CoreProductCodeDescriptionRegularExpression { get; set; }
    public string CapacityRegularExpression { get; set; }
    /// <summary>
    /// Defaults to the current culture name; CreateFrom overwrites it with the DeviceConfig value,
    /// which may be empty.
    /// </summary>
    public string CapacityParseCulture { get; set; } = CultureInfo.CurrentCulture.Name;
    public string UnitOfMeasureRegularExpression { get; set; }

    /// <summary>
    /// Valid only when all four patterns, the culture and both ownership identifiers have values.
    /// </summary>
    [JsonIgnore] public bool IsValid => CoreProductCodeNameRegularExpression.HasValue()
                                        && CoreProductCodeDescriptionRegularExpression.HasValue()
                                        && CapacityRegularExpression.HasValue()
                                        && UnitOfMeasureRegularExpression.HasValue()
                                        && CapacityParseCulture.HasValue()
                                        && companyOwnershipIdentifier.HasValue()
                                        && customerOwnershipIdentifier.HasValue();

    [JsonIgnore] public bool IsNotValid => !IsValid;
    /// <summary>
    /// Ownership can be inferred only when both identifiers are set; otherwise
    /// GetAssetOwnershipFrom returns Unknown.
    /// </summary>
    [JsonIgnore] public bool CanInferOwnershipFromProductCodes => companyOwnershipIdentifier.HasValue() && customerOwnershipIdentifier.HasValue();

    public static CompositeProductCodeConfiguration CreateFrom(DeviceConfig deviceConfig)
    {
        return new CompositeProductCodeConfiguration
        {
            CoreProductCodeNameRegularExpression = deviceConfig.CompositeProductCodeCoreProductCodeNamePattern,
            CoreProductCodeDescriptionRegularExpression = deviceConfig.CompositeProductCodeCoreProductCodeDescriptionPattern,
            CapacityParseCulture = deviceConfig.CompositeProductCodeCapacityParseCulture,
            UnitOfMeasureRegularExpression = deviceConfig.CompositeProductCodeUnitOfMeasurePattern,
            CapacityRegularExpression = deviceConfig.CompositeProductCodeCapacityPattern,
            companyOwnershipIdentifier = deviceConfig.CompositeProductCodeCompanyOwnershipIdentifier,
            customerOwnershipIdentifier = deviceConfig.CompositeProductCodeCustomerOwnershipIdentifier
        };
    }

    /// <summary>
    /// Returns null for a null code; otherwise builds on first request and returns the cached
    /// instance afterwards, so calls with the same id share one object.
    /// </summary>
    public CompositeProductCode CreateCompositeProductCode(ProductCode productCode)
    {
        if (productCode == null) return null;
        if (compositeProductCodeMap.DoesNotContainKey(productCode.Id))
        {
            // On no match the name falls back to ItemDisplayName and the description to the full
            // description; unit and capacity have no fallback, so the unit becomes empty text in
            // the constructor and the capacity parses to 0.
            var coreProductCodeName = GetRegExValueFrom(productCode.Name, CoreProductCodeNameRegularExpression, productCode.ItemDisplayName);
            var coreProductCodeDescription = GetRegExValueFrom(productCode.Description, CoreProductCodeDescriptionRegularExpression, productCode.Description);
            var capacityUnitOfMeasure = GetRegExValueFrom(productCode.Description, UnitOfMeasureRegularExpression);
            var capacity = GetRegExValueFrom(productCode.Name, CapacityRegularExpression);
            var ownershipType = GetAssetOwnershipFrom(productCode.Name);
            // An empty culture name selects the current culture; a name the runtime does not
            // recognize makes CreateSpecificCulture throw here.
            var parseCulture = CapacityParseCulture.HasValue() ? CultureInfo.CreateSpecificCulture(CapacityParseCulture) : CultureInfo.CurrentCulture;
            // A failed parse leaves 0. Example: a match of 12,5 under de-DE parses to 12.5, while
            // under en-US NumberStyles.Any reads the comma as a group separator and gives 125.
            decimal.TryParse(capacity, NumberStyles.Any, parseCulture, out var capacityAsDecimal);
            var cleanProductCode = new CompositeProductCode(coreProductCodeName, coreProductCodeDescription, capacityAsDecimal, capacityUnitOfMeasure, ownershipType);
            compositeProductCodeMap[productCode.Id] = cleanProductCode;
        }

        return compositeProductCodeMap[productCode.Id];
    }

    /// <summary>
    /// Returns the first match of the pattern in source, or defaultValue when source is null or the
    /// match fails. An invalid pattern makes Regex throw ArgumentException, which is reported and
    /// yields null rather than the default.
    /// </summary>
    private static string GetRegExValueFrom(string source, string pattern, string defaultValue = null)
    {
        if (source == null) return defaultValue;
        try
        {
            var regEx = pattern.NullOr(p => Regex.Match(source, pattern));
            return regEx.NullOr(m => m.Success
                                                ? m.Value
                                                : defaultValue);
        }
        catch (ArgumentException ex)
        {
            IoC.Resolve<Infrastructure.Interfaces.IEventTracker>().TrackException(ex);
            return null;
        }
    }

    /// <summary>
    /// Empty for a null code, otherwise the parsed core name, or the code's raw Name when the
    /// parsed name is empty.
    /// </summary>
    public string GetCoreProductCodeNameOrFallback(ProductCode productCode)
    {
        if (productCode == null) return string.Empty;

        var compositeProductCode = CreateCompositeProductCode(productCode);
        if (compositeProductCode.CoreProductCodeName.DoesNotHaveValue())
        {
            return productCode?.Name;
        }
        return compositeProductCode.CoreProductCodeName;
    }


    /// <summary>
    /// Unknown when the name is blank or either identifier is missing. The company identifier is
    /// tested first, so a name containing both is CompanyOwned; string.Contains compares ordinally
    /// and is case-sensitive.
    /// </summary>
    private AssetOwnership GetAssetOwnershipFrom(string productCodeName)
    {
        if (string.IsNullOrWhiteSpace(productCodeName) || companyOwnershipIdentifier.DoesNotHaveValue() || customerOwnershipIdentifier.DoesNotHaveValue())
        {
            return AssetOwnership.Unknown;
        }
        if (productCodeName.Contains(companyOwnershipIdentifier))
        {
            return AssetOwnership.CompanyOwned;
        }
        return productCodeName.Contains(customerOwnershipIdentifier)
                   ? AssetOwnership.CustomerOwned
                   : AssetOwnership.Unknown;
    }
}
