/*
 * Represents a form control of a type this code cannot handle. It keeps the original configuration
 * and shows a warning label as a PageCopy control. Validation blocks the action unless the
 * properties reader reports local.
 */
using TelviNix.Mobile.Extensions;
using System;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels;

public class UnsupportedFormField : PageCopyFormField
{
    private readonly IPropertiesReader propertiesReader;

    public UnsupportedFormField()
    {
        // Both constructors resolve the reader because Validate depends on it.
        propertiesReader = IoC.Resolve<IPropertiesReader>();
    }

    public UnsupportedFormField(int fieldId, string fieldName, FormFieldConfig originalConfig)
    {
        propertiesReader = IoC.Resolve<IPropertiesReader>();
        OriginalConfig = originalConfig;
        FieldName = fieldName;
        Id = fieldId;
        // Only DisplayIndex is copied from the original. For example, label "Depth" with id 7
        // yields "*** Warning ***\nDepth (ID:7) is an unsupported form control".
        Config = new FormFieldConfig
        {
            DisplayIndex = originalConfig.DisplayIndex,
            FieldLabel = "*** Warning ***\n{0} (ID:{1}) is an unsupported form control".FormatUsing(originalConfig.FieldLabel,fieldId),
            FormControlTypeId = (int)DynamicFormControlType.PageCopy
        };
    }

    public FormFieldConfig OriginalConfig { get; set; }

    public override ValidationResult Validate()
    {
        // Outside a local setup this field stops the action continuing. Locally it passes.
        if (!propertiesReader.IsLocal())
        {
            return ValidationResult.Invalid("You cannot continue an action with an unsupported dynamic form control.");
        }
        return ValidationResult.Valid();
    }

    public override string ToDebugString()
    {
        // Reads OriginalConfig, which only the three-argument constructor sets. The control type
        // prints by its enum name.
        return "** Unsupported Field**\n  Field Id: {0}\n  Control Type: {1}\n  Field Label: {2}\n  Field Name: {3}\n"
            .FormatUsing(Id, Enum.GetName(typeof(DynamicFormControlType),OriginalConfig.FormControlTypeId), OriginalConfig.FieldLabel, FieldName);
    }
}
