#nullable disable
using System.Text;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.ViewModels;

/// <summary>
/// View model of one dynamic form field. The value is kept as text in FieldValue; every change
/// marks the field as set, reports it through UpdatedAction and re-runs the form validation.
/// </summary>
public abstract class DynamicFormField
{
    private string fieldValue;

    protected DynamicFormField()
    {
        Config = new FormFieldConfig();
    }

    protected DynamicFormField(FormField model, string value, UnitOfMeasure uom, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
    {
        Id = model.Id;
        FormId = model.FormId;
        FieldName = model.FieldName;
        Config = model.ConfigurationJson.DeserializeToObject<FormFieldConfig>() ?? new FormFieldConfig();
        // The initial value is stored without reporting it: it is what the action already holds.
        fieldValue = value;
        UnitOfMeasure = uom;
        HasBeenSet = hasBeenSet;
        UpdatedAction = updatedAction;
        TriggerValidationAction = triggerValidationAction;
    }

    public int Id { get; set; }

    public int FormId { get; set; }

    public string FieldName { get; set; }

    public FormFieldConfig Config { get; set; }

    public Action<DynamicFormField> UpdatedAction { get; set; }

    protected Action TriggerValidationAction { get; set; }

    public bool HasBeenSet { get; set; }

    public UnitOfMeasure UnitOfMeasure { get; set; }

    /// <summary>
    /// Set when options could not be loaded; the form cannot continue while it has a value.
    /// </summary>
    public string NetworkWarningMessage { get; set; }

    /// <summary>
    /// Display index of the form this field belongs to within the action.
    /// </summary>
    public int FormDisplayIndex { get; set; }

    public string FieldValue
    {
        get => fieldValue;
        set
        {
            fieldValue = value;
            HasBeenSet = true;
            UpdatedAction?.Invoke(this);
            TriggerValidationAction?.Invoke();
        }
    }

    public virtual string DisplayValue => FieldValue;

    public string Label => Config.FieldLabel;

    public bool IsRequired => Config.IsRequired;

    /// <summary>
    /// The kind of control the field is configured as.
    /// </summary>
    public DynamicFormControlType FormControlType => (DynamicFormControlType)Config.FormControlTypeId;

    public int DisplayIndex => Config.DisplayIndex;

    public int CustomAssetInfoTypeId => Config.CustomAssetInfoTypeId;

    public int CustomInfoTypeId => Config.CustomInfoTypeId;

    public string Suffix => Config.SuffixLabel;

    public string BarcodePrefix => Config.BarcodePrefix;

    public bool IsVersionedCustomAssetInfo => Config.IsVersionedCustomAssetInfo;

    public virtual bool IsSingleAssetOnlyField => false;

    public virtual bool OnlineDataLookupInProgress => false;

    /// <summary>
    /// A configured default applies only to a field that has not been set yet.
    /// </summary>
    protected bool ShouldSetDefault => !HasBeenSet && Config.DefaultValue.HasValue();

    public abstract ValidationResult Validate();

    /// <summary>
    /// Scanning is offered when a barcode prefix or a combined scan/keypad entry is configured.
    /// </summary>
    protected bool HasScanningSupport()
    {
        if (Config.BarcodePrefix.HasValue())
        {
            return true;
        }

        return Config.KeypadAction.HasValue
               && ((KeypadActions)Config.KeypadAction.Value == KeypadActions.ComboOrAlpha
                   || (KeypadActions)Config.KeypadAction.Value == KeypadActions.ComboOrNumeric);
    }

    /// <summary>
    /// Evaluates a DependsOn expression against the current action.
    /// </summary>
    protected bool DependsOnExpressionSatisfied(string expression)
    {
        return new DynamicFormExpressionMatchingService(AppData.CurrentAction).IsDynamicFormExpressionSatisfied(expression);
    }

    /// <summary>
    /// True when a field with the given name holds a value on the current action.
    /// </summary>
    protected bool DependentFieldHasValue(string dependsOnFieldName)
    {
        var action = AppData.CurrentAction;
        if (action == null)
        {
            return false;
        }

        var dependentFields = IoC.Resolve<IFormFieldRepository>().GetFormFieldsByName(new[] { dependsOnFieldName });
        return dependentFields.Any(field =>
        {
            var config = field.ConfigurationJson.DeserializeToObject<FormFieldConfig>();
            return action.GetDynamicFormFieldValue(field.Id, config?.CustomAssetInfoTypeId).HasValue();
        });
    }

    /// <summary>
    /// Label of another form field, for messages that compare this field with it.
    /// </summary>
    protected string GetLabelFor(int formFieldId)
    {
        var formField = IoC.Resolve<IFormFieldRepository>().GetFormFieldFor(formFieldId);
        return formField?.ConfigurationJson.DeserializeToObject<FormFieldConfig>()?.FieldLabel ?? formField?.FieldName;
    }

    public DynamicFormFieldValue ToDynamicFormFieldValue(bool isAdHocField = false)
    {
        return new DynamicFormFieldValue
        {
            Value = FieldValue,
            DisplayValue = DisplayValue,
            HasBeenSet = HasBeenSet,
            UnitOfMeasure = UnitOfMeasure,
            CustomAssetInfoTypeId = Config.CustomAssetInfoTypeId,
            CustomInfoTypeId = Config.CustomInfoTypeId,
            FieldName = FieldName,
            SuffixLabel = Config.SuffixLabel,
            IsVersionedCustomAssetInfo = Config.IsVersionedCustomAssetInfo,
            FormControlType = (DynamicFormControlType)Config.FormControlTypeId,
            KeypadAction = Config.KeypadAction.HasValue ? (KeypadActions)Config.KeypadAction.Value : KeypadActions.Alpha,
            Order = FormDisplayIndex * 1000 + DisplayIndex,
            IsAdHocField = isAdHocField
        };
    }

    public virtual string ToDebugString()
    {
        var builder = new StringBuilder();
        builder.AppendLine("  Field Id: {0}".FormatUsing(Id));
        builder.AppendLine("  Control Type: {0}".FormatUsing(Enum.GetName(typeof(DynamicFormControlType), Config.FormControlTypeId)));
        builder.AppendLine("  Field Label: {0}".FormatUsing(Label));
        builder.AppendLine("  Field Name: {0}".FormatUsing(FieldName));
        builder.AppendLine("  Required: {0}".FormatUsing(IsRequired));

        if (Config.CustomAssetInfoTypeId > 0)
        {
            builder.AppendLine("  Custom Asset Info Type Id: {0}".FormatUsing(Config.CustomAssetInfoTypeId));
        }

        if (Config.DataBinding.HasValue())
        {
            builder.AppendLine("  Data binding: {0}".FormatUsing(Config.DataBinding));
        }

        if (Config.DefaultValue.HasValue())
        {
            builder.AppendLine("  Default value: {0}".FormatUsing(Config.DefaultValue));
        }

        if (Config.DependsOn.HasValue())
        {
            builder.AppendLine("  Depends on: {0}".FormatUsing(Config.DependsOn));
        }

        return builder.ToString();
    }

    /// <summary>
    /// Builds the field view model for the configured control type. Without an explicit value the
    /// value stored on the action (or its key field) is used.
    /// </summary>
    public static DynamicFormField Create(
        FormField model,
        DynamicFormFieldValue value = null,
        IAction action = null,
        Action<DynamicFormField> updatedAction = null,
        Action triggerValidationAction = null,
        bool loadRemoteDataSources = false,
        Action showProgressIndicator = null,
        Action dismissProgressIndicator = null)
    {
        var config = model.ConfigurationJson.DeserializeToObject<FormFieldConfig>() ?? new FormFieldConfig();

        if (value == null && action != null)
        {
            value = action.GetDynamicFormField(model.Id, config.CustomAssetInfoTypeId > 0 ? config.CustomAssetInfoTypeId : null);
        }

        var fieldValue = value?.Value;
        var uom = value?.UnitOfMeasure;
        var hasBeenSet = value?.HasBeenSet ?? false;

        switch ((DynamicFormControlType)config.FormControlTypeId)
        {
            case DynamicFormControlType.TextBox:
                return new TextBoxFormField(model, fieldValue, uom, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.Decimal:
                return new DecimalFormField(model, fieldValue, uom, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.CalculatedField:
                return new CalculatedFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.DropDown:
                return new DropDownFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction, loadRemoteDataSources, showProgressIndicator, dismissProgressIndicator);
            case DynamicFormControlType.RadioButton:
                return new RadioButtonFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction, loadRemoteDataSources, showProgressIndicator, dismissProgressIndicator);
            case DynamicFormControlType.CheckBox:
                return new CheckBoxFormField(model, fieldValue, updatedAction, triggerValidationAction);
            case DynamicFormControlType.Signature:
                return new SignatureFormField(model, fieldValue, updatedAction, triggerValidationAction);
            case DynamicFormControlType.PageCopy:
                return new PageCopyFormField(model, triggerValidationAction);
            case DynamicFormControlType.TimeStamp:
                return new TimeStampFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.RecordNote:
                return new RecordNoteFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.DateEntry:
            case DynamicFormControlType.DateOnly:
                return CreateDateEntry(model, config, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            case DynamicFormControlType.ReadOnlyCustomAssetProperty:
                return new ReadOnlyCustomAssetPropertyFormField(model, fieldValue ?? GetSingleAssetValue(action, config.CustomAssetInfoTypeId), triggerValidationAction);
            case DynamicFormControlType.ReadOnlyCustomInfoProperty:
                return new ReadOnlyCustomInfoPropertyFormField(model, fieldValue, triggerValidationAction);
            default:
                return new UnsupportedFormField(model.Id, model.FieldName, config);
        }
    }

    /// <summary>
    /// The date keypad picks the kind of date: month/year, week/year, otherwise a full date.
    /// </summary>
    private static DynamicFormField CreateDateEntry(FormField model, FormFieldConfig config, string fieldValue, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
    {
        var keypad = config.KeypadAction.HasValue ? (KeypadActions)config.KeypadAction.Value : KeypadActions.Datepad;
        switch (keypad)
        {
            case KeypadActions.DatepadMonthYear:
                return new MonthYearDateEntryFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            case KeypadActions.DatepadWeekYear:
                return new WeekYearDateEntryFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
            default:
                return new FullDateEntryFormField(model, fieldValue, hasBeenSet, updatedAction, triggerValidationAction);
        }
    }

    private static string GetSingleAssetValue(IAction action, int customAssetInfoTypeId)
    {
        if (action == null || customAssetInfoTypeId <= 0 || !action.Assets.HasSingleItem())
        {
            return null;
        }

        return action.Assets.Single().GetCustomAssetInfo(customAssetInfoTypeId)?.Value;
    }
}
