using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.ViewModels;

public class RadioButtonFormField : OptionsDynamicFormField
{
    private readonly CustomAssetInfoOptionsService customAssetInfoOptionsService;
    /// <summary>
    /// Null until the first load; SelectedItem and SelectedIndex return null and -1 until then.
    /// </summary>
    private IEnumerable<OptionItem> cachedDataSource;

    public RadioButtonFormField(FormField model, string? value, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action? triggerValidationAction, bool loadRemoteDataSources, Action? showProgressIndicator, Action? dismissProgressIndicator)
        : base(model, value, null, updatedAction, triggerValidationAction, loadRemoteDataSources, showProgressIndicator, dismissProgressIndicator)
    {
        customAssetInfoOptionsService = IoC.Resolve<CustomAssetInfoOptionsService>();

        // In case of fields that can have multiple values, the FieldValue would be appended by delimiters
        // In this case, the "value" in this "radio button field" would not exist in the list of options, so any read of FieldValue would not be found.
        // Therefore, for new or updated controls, we need to immediately read the options, and find the correct option.
        // This will have an adverse affect if the lookup is offline during initial creation, ultimately meaning the control is reset.
        // But... when you record a new action you wont have that data anyway...
        // So it would only be a factor, when recording an update, offline, and having saved a value previously, and refresh fails.
        // At this point i think thats a reasonable risk.
        if (hasBeenSet)
        {
            GetDataSource((ds) =>
            {
                // Reassigning the match writes its value back to FieldValue and raises the update
                // action; no match clears FieldValue.
                var selectedItem = ds.ToList().FirstOrDefault(i => i.Value == value);
                SelectedItem = selectedItem;
            });
        }
    }

    public override string DisplayValue => SelectedItem?.Display ?? FieldValue;

    /// <summary>
    /// Gets or sets the index of the selected item in the collection.
    /// </summary>
    /// <remarks>
    /// This is when using a Picker Binding, because the SelectedValueItem property has OneWay Mode.
    /// </remarks>
    public int SelectedIndex
    {
        get
        {
            if (cachedDataSource == null)
            {
                return -1;
            }

            // Returns -1 when nothing is selected or the stored value is not among the options.
            return cachedDataSource.ToList().FindIndex(i => i.Value == SelectedItem?.Value);
        }
        set
        {
            if (cachedDataSource == null)
            {
                return;
            }

            // An index outside the list gives null, which clears the field value.
            SelectedItem = cachedDataSource.ElementAtOrDefault(value);
        }
    }

    public OptionItem SelectedItem
    {
        get
        {
            if (cachedDataSource == null || FieldValue == null)
            {
                return null;
            }

            return cachedDataSource.FirstOrDefault(o => o.Value == FieldValue);
        }
        set
        {
            if (value == null)
            {
                // Clearing returns before the update action, so a cleared selection is not
                // reported to the listener.
                FieldValue = null;
                return;
            }

            FieldValue = value.Value;
            UpdatedAction?.Invoke(this);
        }
    }

    public override ValidationResult Validate()
    {
        if (IsRequired && SelectedItem == null)
        {
            return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
        }

        return ValidationResult.Valid();
    }

    /// <summary>
    /// Async void, so exceptions are not observed by the caller; the callback runs once with cached
    /// or freshly loaded options.
    /// </summary>
    public async void GetDataSource(Action<IEnumerable<OptionItem>> onDataSourceReady)
    {
        if (cachedDataSource != null)
        {
            onDataSourceReady(cachedDataSource);
            return;
        }

        // An empty result is cached too, so a load made offline is not retried later.
        cachedDataSource = await GetDataSource(customAssetInfoOptionsService);
        onDataSourceReady(cachedDataSource);
    }
}
