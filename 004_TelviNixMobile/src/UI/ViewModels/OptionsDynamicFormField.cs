using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// Base for option-list fields; the field counts as set at construction only when the incoming
/// value has a value.
/// </summary>
public abstract class OptionsDynamicFormField : DynamicFormField
{
    private readonly bool loadRemoteDataSources;
    private readonly Action showProgressIndicator;
    private readonly Action dismissProgressIndicator;

    protected OptionsDynamicFormField(FormField model, string? value, UnitOfMeasure? uom, Action<DynamicFormField>? updatedAction, Action? triggerValidationAction, bool loadRemoteDataSources, Action? showProgressIndicator, Action? dismissProgressIndicator) 
        : base(model, value, uom, value.HasValue(), updatedAction, triggerValidationAction)
    {
        this.loadRemoteDataSources = loadRemoteDataSources;
        this.showProgressIndicator = showProgressIndicator;
        this.dismissProgressIndicator = dismissProgressIndicator;
    }

    /// <summary>
    /// Retrieve the Options for the drop down list.
    /// </summary>
    /// <returns></returns>
    protected async Task<IEnumerable<OptionItem>> GetDataSource(CustomAssetInfoOptionsService customAssetInfoOptionsService)
    {
        //Options cached in Form Control Configuration model take highest priority.
        if (Config.Options != null && Config.Options.Any())
        {
            return Config.Options;
        }

        // Remote lookups run only when the caller allows them, so the form-field list built for
        // the service request (created with remote loading off) never triggers its own remote
        // calls.
        if (loadRemoteDataSources && Config.UseCustomAssetInfoOptionsService)
        {
            // The finally dismisses the progress indicator even when the service call throws, so
            // it never stays on screen.
            try
            {
                showProgressIndicator?.Invoke();
                return await GetCustomAssetInfoOptionsViaService(customAssetInfoOptionsService);
            }
            finally
            {
                dismissProgressIndicator?.Invoke();
            }
        }

        // Lookup options scoped to the current action win over the general options for the type;
        // with no current action the type-wide list is used.
        if (Config.CustomAssetInfoTypeId > 0)
        {
            int? actionId = AppData.CurrentAction?.ActionId;
            if (actionId.HasValue)
            { 
                // Once this branch is entered, an empty list is returned as is; the custom info
                // type is not tried next.
                List<CustomAssetInfoOption> temp = IoC.Resolve<LookupRepository>().GetFormFieldOptionsFor(actionId.Value, Config.CustomAssetInfoTypeId);
                return SortAndConvert(temp);
            }

            List <CustomAssetInfoOption> options = IoC.Resolve<CustomAssetInfoOptionsRepository>().GetOptionsByTypeId(Config.CustomAssetInfoTypeId);
            return SortAndConvert(options);
        }

        // Custom info options sort by display name only, as they carry no sort order here.
        if (Config.CustomInfoTypeId > 0)
        {
            return IoC.Resolve<CustomInfoOptionsRepository>()
                .GetOptionsByTypeId(Config.CustomInfoTypeId)
                .OrderBy(t => t.DisplayName)
                .Select(t => new OptionItem
                {
                    Display = t.DisplayName,
                    Value = t.Id.ToString()
                });
        }

        // Fallback:
        return Enumerable.Empty<OptionItem>();
    }

    /// <summary>
    /// Sorts(OrderBy, ThenBy) and converts an incoming list of <see cref="CustomAssetInfoOption"/> to an <see cref="IEnumerable{OptionItem}"/>
    /// </summary>
    /// <param name="items">Collection of <see cref="CustomAssetInfoOption"/></param>
    /// <returns>Sorted <see cref="OptionItem"/> collection.</returns>
    private IEnumerable<OptionItem> SortAndConvert(List<CustomAssetInfoOption> items)
    {
        // Sort order first, then display name as tie-breaker, so two options with sort order 1
        // appear alphabetically.
        return items.OrderBy(o => o.SortOrder).ThenBy(o => o.DisplayName).Select(o => new OptionItem
        {
            Display = o.DisplayName,
            Value = o.Id.ToString()
        });
    }

    /// <summary>
    /// Calls the "Filter" api endpoint for a "Custom Asset Info Options Service" to retrieve a list of <see cref="OptionItem"/>
    /// </summary>
    /// <param name="customAssetInfoOptionsService">(Service to) A Web API provider, which takes a Custom Asset Info Type, Asset Id and collection of Dynamic Form Controls to determine an appropriate list of Options.</param>
    /// <returns>A Collection of <see cref="OptionItem"/>, or Empty if currently offline or the data request failed.</returns>
    private async Task<IEnumerable<OptionItem>> GetCustomAssetInfoOptionsViaService(CustomAssetInfoOptionsService customAssetInfoOptionsService)
    {
        //The Custom Asset Info Options Service for getting a set of options (Lookup Table) rely on the network.
        //However, users may be entering actions offline.
        //In such a case, valid options MIGHT already be preloaded on the device.
        //-> Design Decision: Offline? Does End User have preloaded lookup data?

        INetworkStatusProvider networkProvider = IoC.Resolve<INetworkStatusProvider>();
        // Offline returns no options instead of failing; the warning message tells the user why
        // the list is empty.
        if (networkProvider.IsOffline)
        {
            NetworkWarningMessage = LocalizableStrings.DynamicFormOfflineMessage;
            return Enumerable.Empty<OptionItem>();
        }

        //BUT, if the device is online, then try the request.
        //Ultimately, it is up to the Customer to implement these things. 
        //While we can read the form's fields, we cant write the logic that only they know to:
        //Filter some Options (drop down list) based upon the responses of other custom controls (radio button, check box list, drop down list, etc)
        //Maintain a reliable set of lookup tables.
        //Write a service that accepts POST data and responds to Filter/Search/etc

        IEnumerable<DynamicFormField> afr = IoC.Resolve<IFormFieldRepository>().GetFormFieldsFor(FormId).Select(f => DynamicFormField.Create(f, null, AppData.CurrentAction, null, null, false, showProgressIndicator, dismissProgressIndicator));
        // Every field of the form is passed to the service so it can filter options from the other
        // answers; none of these copies carries a value, update action or validation action.
        ApiResponse<List<CustomAssetInfoOption>> serviceResponse;
        try
        {
            serviceResponse = await customAssetInfoOptionsService.Filter(AppData.CurrentAction, CustomAssetInfoTypeId, Id, afr);
        }
        catch
        {
            // Any exception is turned into an invalid response so the failure path below handles
            // thrown and reported errors alike.
            serviceResponse = new ApiResponse<List<CustomAssetInfoOption>> { IsInvalid = true };
        }

        // Data is read only after this check, so a failed response never reaches the Select below.
        if (serviceResponse.IsInvalid) //not every Custom Asset Info Options Service is written the same and so, not every service returns an ApiResponse<T>.
        {
            NetworkWarningMessage = LocalizableStrings.CustomAssetInfoOptionsServiceFailureMessage.FormatUsing(Label);
            return Enumerable.Empty<OptionItem>();
        }

        //This client decides we are happy with display value/ value
        return serviceResponse.Data.Select(d => new OptionItem { Display = d.DisplayName, Value = d.Id.ToString() });
    }
}
