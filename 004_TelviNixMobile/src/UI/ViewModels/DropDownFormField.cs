/*
 * Backs a dropdown whose options are loaded once and then cached. Config.DataBinding keywords
 * select truck, branch, location or original-owner lists; any other binding loads options through
 * the custom asset info options service. The constructor may preselect the configured default and
 * then, when hasBeenSet, the supplied value, both through callbacks that can run after
 * construction. SelectedItem is derived from FieldValue by a case-insensitive match against the
 * cache, so it stays null until the options have loaded.
 */
#nullable disable
using ServiceStack;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.ViewModels;

public class DropDownFormField : OptionsDynamicFormField
{
    /// <summary>
    /// Null until the first load completes; after that every request reuses it, so the options are
    /// not refreshed for the life of the field.
    /// </summary>
    private IEnumerable<OptionItem> cachedDataSource;
    private readonly CustomAssetInfoOptionsService customAssetInfoOptionsService;
    private bool hasLoadedData;

    public DropDownFormField(
        FormField model,
        string value,
        bool hasBeenSet,
        Action<DynamicFormField> updatedAction,
        Action triggerValidationAction,
        bool loadRemoteDataSources,
        Action showProgressIndicator,
        Action dismissProgressIndicator)
        : base(
            model,
            value,
            null,
            updatedAction,
            triggerValidationAction,
            loadRemoteDataSources,
            showProgressIndicator,
            dismissProgressIndicator)
    {
        customAssetInfoOptionsService = IoC.Resolve<CustomAssetInfoOptionsService>();

        if (ShouldSetDefault)
        {
            OptionItem selectedItem;

            // The "DefaultLocationId" marker is replaced with the session's default location id,
            // because location option values are location ids in text form.
            if ((Config.DataBinding == "Locations" || Config.DataBinding == "Locations(Branch)")
                && Config.DefaultValue == "DefaultLocationId")
            {
                var defaultLocationId = IoC.Resolve<IPreferencesManager>().AuthenticationSession.DefaultLocationTId;
                if (defaultLocationId == null)
                {
                    // This return leaves the constructor entirely, so the hasBeenSet block below
                    // is also skipped when there is no default location.
                    return;
                }
                selectedItem = new OptionItem { Value = defaultLocationId.ToString() };
            }
            else
            {
                selectedItem = new OptionItem { Value = Config.DefaultValue };
            }

            // The default is kept only if some option matches it case-insensitively; otherwise
            // FieldValue is left unchanged.
            GetDataSource(ds =>
            {
                if (ds.Any(i => i.Value.EqualsIgnoreCase(selectedItem.Value)))
                {
                    SelectedItem = selectedItem;
                }
            });
        }

        if (hasBeenSet)
        {
            GetDataSource(ds =>
            {
                // This match is case-sensitive, unlike the default check and the SelectedItem
                // getter. When nothing matches, the setter receives null and clears FieldValue.
                SelectedItem = ds.ToList().FirstOrDefault(x => x.Value == value);
            });
        }
    }

    public override string DisplayValue
    {
        get
        {
            // Falls back to the raw stored text while options are still loading or when the value
            // matches no option.
            return SelectedItem?.Display ?? FieldValue;
        }
    }

    public override bool OnlineDataLookupInProgress => !hasLoadedData;

    /// <summary>
    /// Returns to the caller at the first await, so results arrive only through the callback; on a
    /// cache hit the callback runs synchronously before this method returns.
    /// </summary>
    public async void GetDataSource(Action<IEnumerable<OptionItem>> onDataSourceReady)
    {
        // Cleared first so OnlineDataLookupInProgress reports true while the load is awaited.
        hasLoadedData = false;

        if (cachedDataSource != null)
        {
            hasLoadedData = true;
            onDataSourceReady.Invoke(cachedDataSource);
            return;
        }

        cachedDataSource = await GetDataSource();
        hasLoadedData = true;
        onDataSourceReady.Invoke(cachedDataSource);
    }

    private async Task<IEnumerable<OptionItem>> GetDataSource()
    {
        // An empty binding or an unrecognised keyword falls through to the service-based load.
        if (Config.DataBinding.HasValue())
        {
            switch (Config.DataBinding)
            {
                // Both truck bindings produce the same truck list.
                case "Locations(Truck)":
                case "Locations(TruckDefault)":
                    return GetTruckOptions();

                case "Locations(Branch)":
                    return GetBranchOptions(false);

                case "Locations(BranchLimited)":
                    return GetBranchOptions(true);

                case "Locations":
                    return GetLocationOptions(false);

                case "Locations(Limited)":
                    return GetLocationOptions(true);

                case "OriginalOwner":
                    return GetOriginalOwnerOptions();
            }
        }
        return await GetDataSource(customAssetInfoOptionsService);
    }

    private IEnumerable<OptionItem> GetOriginalOwnerOptions()
    {
        // Owners have no id here, so the name serves as both the display text and the stored
        // value.
        return IoC.Resolve<OriginalOwnerRepository>().GetAll()
            .OrderBy(o => o.Name)
            .Select(o => new OptionItem { Display = o.Name, Value = o.Name });
    }

    private IEnumerable<OptionItem> GetLocationOptions(bool includeLimitedPermissionLocations)
    {
        // Options are sorted by SortOrder, with Name as the tie-breaker.
        return IoC.Resolve<LocationRepository>().GetAllLocations(includeLimitedPermissionLocations)
            .OrderBy(l => l.SortOrder).ThenBy(l => l.Name)
            .Select(l => new OptionItem { Display = l.Name, Value = l.TId.ToString() });
    }

    private IEnumerable<OptionItem> GetBranchOptions(bool includeLimitedPermissionLocations)
    {
        return IoC.Resolve<LocationRepository>().GetBranchLocations(includeLimitedPermissionLocations)
            .OrderBy(b => b.SortOrder).ThenBy(b => b.Name)
            .Select(b => new OptionItem { Display = b.Name, Value = b.TId.ToString() });
    }

    private IEnumerable<OptionItem> GetTruckOptions()
    {
        return IoC.Resolve<TruckRepository>().GetTrucks()
            .OrderBy(t => t.SortOrder).ThenBy(t => t.Name)
            .Select(t => new OptionItem { Display = t.Name, Value = t.TId.ToString() });
    }

    public bool SupportsScanning => HasScanningSupport();

    /// <summary>
    /// The getter returns the cached item, not the object that was assigned. The setter stores only
    /// the item's Value, so a Display on an assigned item is discarded.
    /// </summary>
    public OptionItem SelectedItem
    {
        get
        {
            if (cachedDataSource == null || FieldValue == null)
            {
                return null;
            }

            return cachedDataSource.FirstOrDefault(o => o.Value.EqualsIgnoreCase(FieldValue));
        }
        set
        {
            if (value == null)
            {
                FieldValue = null;
            }
            else
            {
                FieldValue = value.Value;
            }
        }
    }

    public string DataBinding => Config.DataBinding;

    public override ValidationResult Validate()
    {
        // This also fails when FieldValue is set but the options have not loaded yet or contain no
        // matching value.
        if (IsRequired && SelectedItem == null)
        {
            return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
        }

        return ValidationResult.Valid();
    }
}
