/*
 * Translates between up to four valve entries on a make-bundle-or-pack action and their dynamic
 * form entries or custom asset info values. ValveEntryMapper builds a fixed table in which each
 * valve number has five field mappings: serial number, type, connection type, manufacturer and
 * make date. Each mapping pairs a form field id and a custom asset info type id with a getter and
 * a setter. CreateValveDynamicFormEntriesFor uses the getters to turn an action's valves into form
 * entries, and CreateValveEntriesFrom uses the setters to rebuild valves from an asset search
 * result. The extension method decides which valves a search result can fill completely.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Groups the field mappings for one valve; ValveNumber is matched against ValveEntry.ValveNumber
/// in both directions.
/// </summary>
public class ValveMapping
{
    public int ValveNumber { get; set; }
    public List<ValveFieldMapping> FieldMappings { get; set; }
}

/// <summary>
/// GetValue renders a valve property as form text; SetValue fills the same property from a custom
/// asset info value.
/// </summary>
public class ValveFieldMapping
{
    public int FormFieldId { get; set; }
    public int CustomAssetInfoTypeId { get; set; }
    public Func<ValveEntry, string> GetValue { get; set; }
    public Action<ValveEntry, CustomAssetInfo> SetValue { get; set; }
}

public class ValveEntryMapper
{
    private readonly FormFieldRepository formFieldRepository;
    private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
    /// <summary>
    /// Holds four mappings, numbered 1 to 4, built once per mapper instance.
    /// </summary>
    private List<ValveMapping> valveMappings;

    public ValveEntryMapper()
    {
        // Repositories are resolved before the mapping table is built. The setters use the options
        // repository later, when CreateValveEntriesFrom runs.
        formFieldRepository = IoC.Resolve<FormFieldRepository>();
        customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();

        InitializeMappings();
    }

    private void InitializeMappings()
    {
        // All four valves share the same getters and setters; only the form field ids and custom
        // asset info type ids differ, with valve 1 using the unnumbered ids.
        valveMappings =
        [
            new ValveMapping
            {
                ValveNumber = 1,
                FieldMappings =
                [
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.ValveSerialNumber, FormFieldId = FormFieldIds.ValveSerialNumber, GetValue = GetSerialNumber, SetValue = SetSerialNumber },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.ValveType, FormFieldId = FormFieldIds.ValveType, GetValue = GetValveType, SetValue = SetValveType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.ConnectionType, FormFieldId = FormFieldIds.ConnectionType, GetValue = GetValveConnectionType, SetValue = SetValveConnectionType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.ValveManufacturer, FormFieldId = FormFieldIds.ValveManufacturer, GetValue = GetValveManufacturer, SetValue = SetValveManufacturer },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.ValveMakeDate, FormFieldId = FormFieldIds.ValveMakeDate, GetValue = GetValveMakeDate, SetValue = SetValveMakeDate }
                ]
            },
            new ValveMapping
            {
                ValveNumber = 2,
                FieldMappings =
                [
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve2SN, FormFieldId = FormFieldIds.Valve2SN, GetValue = GetSerialNumber, SetValue = SetSerialNumber },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve2Type, FormFieldId = FormFieldIds.Valve2Type, GetValue = GetValveType, SetValue = SetValveType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve2ConnectionType, FormFieldId = FormFieldIds.Valve2ConnectionType, GetValue = GetValveConnectionType, SetValue = SetValveConnectionType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve2Manufacturer, FormFieldId = FormFieldIds.Valve2Manufacturer, GetValue = GetValveManufacturer, SetValue = SetValveManufacturer },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve2MakeDate, FormFieldId = FormFieldIds.Valve2MakeDate, GetValue = GetValveMakeDate, SetValue = SetValveMakeDate }
                ]
            },
            new ValveMapping
            {
                ValveNumber = 3,
                FieldMappings =
                [
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve3SN, FormFieldId = FormFieldIds.Valve3SN, GetValue = GetSerialNumber, SetValue = SetSerialNumber },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve3Type, FormFieldId = FormFieldIds.Valve3Type, GetValue = GetValveType, SetValue = SetValveType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve3ConnectionType, FormFieldId = FormFieldIds.Valve3ConnectionType, GetValue = GetValveConnectionType, SetValue = SetValveConnectionType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve3Manufacturer, FormFieldId = FormFieldIds.Valve3Manufacturer, GetValue = GetValveManufacturer, SetValue = SetValveManufacturer },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve3MakeDate, FormFieldId = FormFieldIds.Valve3MakeDate, GetValue = GetValveMakeDate, SetValue = SetValveMakeDate }
                ]
            },
            new ValveMapping
            {
                ValveNumber = 4,
                FieldMappings =
                [
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve4SN, FormFieldId = FormFieldIds.Valve4SN, GetValue = GetSerialNumber, SetValue = SetSerialNumber },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve4Type, FormFieldId = FormFieldIds.Valve4Type, GetValue = GetValveType, SetValue = SetValveType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve4ConnectionType, FormFieldId = FormFieldIds.Valve4ConnectionType, GetValue = GetValveConnectionType, SetValue = SetValveConnectionType },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve4Manufacturer, FormFieldId = FormFieldIds.Valve4Manufacturer, GetValue = GetValveManufacturer, SetValue = SetValveManufacturer },
                    new ValveFieldMapping { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.Valve4MakeDate, FormFieldId = FormFieldIds.Valve4MakeDate, GetValue = GetValveMakeDate, SetValue = SetValveMakeDate }
                ]
            }
        ];
    }

    private static string GetSerialNumber(ValveEntry valveEntry) => valveEntry.SerialNumber;
    /// <summary>
    /// The serial number is copied straight from the info's Value, with no option lookup.
    /// </summary>
    private static void SetSerialNumber(ValveEntry valveEntry, CustomAssetInfo customAssetInfo) => valveEntry.SerialNumber = customAssetInfo.Value;

    /// <summary>
    /// Type, connection type and manufacturer are written as the invariant string of the option's
    /// Id, so these properties must be set before form entries are built. Only the make date may be
    /// null.
    /// </summary>
    private static string GetValveType(ValveEntry valveEntry) => valveEntry.ValveType.Id.ToInvariantString();

    /// <summary>
    /// Looks the option up by the info's own type id and display value, not by its raw value.
    /// </summary>
    private void SetValveType(ValveEntry valveEntry, CustomAssetInfo customAssetInfo)
    {
        valveEntry.ValveType = customAssetInfoOptionsRepository.GetByDisplayValue(customAssetInfo.TypeId, customAssetInfo.DisplayValue);
    }

    private static string GetValveConnectionType(ValveEntry valveEntry) => valveEntry.ConnectionType.Id.ToInvariantString();

    private void SetValveConnectionType(ValveEntry valveEntry, CustomAssetInfo customAssetInfo)
    {
        valveEntry.ConnectionType = customAssetInfoOptionsRepository.GetByDisplayValue(customAssetInfo.TypeId, customAssetInfo.DisplayValue);
    }

    private static string GetValveManufacturer(ValveEntry valveEntry) => valveEntry.Manufacturer.Id.ToInvariantString();

    private void SetValveManufacturer(ValveEntry valveEntry, CustomAssetInfo customAssetInfo)
    {
        valveEntry.Manufacturer = customAssetInfoOptionsRepository.GetByDisplayValue(customAssetInfo.TypeId, customAssetInfo.DisplayValue);
    }

    private static string GetValveMakeDate(ValveEntry valveEntry)
    {
        // Yields null text when no make date is set.
        return valveEntry.ManufactureDate?.ToDynamicFormStringValue();
    }

    /// <summary>
    /// The make date is parsed with ValueAsDateTime rather than copied as text.
    /// </summary>
    private static void SetValveMakeDate(ValveEntry valveEntry, CustomAssetInfo customAssetInfo) => valveEntry.ManufactureDate = customAssetInfo.ValueAsDateTime();

    /// <summary>
    /// Valves whose number has no mapping are skipped, and each mapped valve adds five entries. For
    /// example, valves numbered 1 and 3 produce ten entries, in valve order.
    /// </summary>
    public DynamicFormEntry[] CreateValveDynamicFormEntriesFor(BaseMakeBundleOrPackAction action)
    {
        var valveEntriesValues = new List<DynamicFormEntry>();

        foreach (var valveEntry in action.Valves)
        {
            // SingleOrDefault relies on valve numbers being unique in the table; it returns null
            // for a number outside 1 to 4.
            var valveMapping = valveMappings.SingleOrDefault(vm => vm.ValveNumber == valveEntry.ValveNumber);

            if (valveMapping != null)
            {
                foreach (var fieldMapping in valveMapping.FieldMappings)
                {
                    // The form field definition is fetched once per field for each valve.
                    var formField = formFieldRepository.GetFormFieldFor(fieldMapping.FormFieldId);
                    // Only the field's name, versioning flag, suffix and control type are taken
                    // from the created form field.
                    var dynamicFormField = DynamicFormField.Create(formField, null, null, null, null, true);

                    // FieldTId and the type id come from the mapping, while the name, versioning
                    // flag and suffix come from the form field. The value's data type follows the
                    // field's control type.
                    valveEntriesValues.Add(new DynamicFormEntry
                                           {
                                               FieldInfo = new FormFieldInfo { CustomAssetInfoTypeTId = fieldMapping.CustomAssetInfoTypeId, FieldName = dynamicFormField.FieldName, IsVersionedCustomAssetInfo = dynamicFormField.IsVersionedCustomAssetInfo, SuffixLabel = dynamicFormField.Suffix },
                                               FieldTId = fieldMapping.FormFieldId,
                                               Value = new DynamicFormValue { Text = fieldMapping.GetValue(valveEntry), Type = dynamicFormField.FormControlType.GetDataType() }
                                           });
                }
            }
        }

        return valveEntriesValues.ToArray();
    }

    /// <summary>
    /// A valve is rebuilt only when the search result holds values for all five of its mapped
    /// types. Partly filled valves are dropped, so the result has zero to four entries.
    /// </summary>
    public IEnumerable<ValveEntry> CreateValveEntriesFrom(AssetSearchResult assetSearchResult)
    {
        var valveEntries = new List<ValveEntry>();

        // The extension method is passed to Where as a method group, so each mapping is tested
        // against this one search result.
        foreach (var valveMapping in valveMappings.Where(assetSearchResult.ContainsValuesForAllMappedFields))
        {
            var valveEntry = new ValveEntry { ValveNumber = valveMapping.ValveNumber };

            foreach (var fieldMapping in valveMapping.FieldMappings)
            {
                // Single needs exactly one property with this type id and throws if none or
                // several match.
                var customAssetInfo = assetSearchResult.CustomAssetInfoProperties.Single(property => property.TypeId == fieldMapping.CustomAssetInfoTypeId);
                fieldMapping.SetValue(valveEntry, customAssetInfo);
            }

            valveEntries.Add(valveEntry);
        }

        return valveEntries;
    }
}

public static class AssetSearchResultExtensions
{
    /// <summary>
    /// Returns false for a null mapping or one with no field mappings, so an empty mapping never
    /// counts as complete.
    /// </summary>
    public static bool ContainsValuesForAllMappedFields(this AssetSearchResult assetSearchResult, ValveMapping valveMapping)
    {
        return valveMapping?.FieldMappings?.Any() == true && valveMapping.FieldMappings.All(fm => assetSearchResult.HasCustomAssetInfoValueFor(fm.CustomAssetInfoTypeId));
    }
}
