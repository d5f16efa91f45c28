/*
 * Backs a single-line or multi-line text entry in a dynamic form. Its value lives in the base
 * FieldValue. When the field is bound to the purchase order, the value is also read from and
 * written to the current action's data. Scanned input can be split by a compound barcode pattern,
 * and Validate applies required, dependency, pattern and numeric range rules in turn.
 */
using System;
using System.Text;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class TextBoxFormField : DynamicFormField
    {
        private const string DecimalFormat = "0.####";

        /// <summary>
        /// The base receives null for the update callback; UpdatedAction is assigned only after the
        /// purchase-order value has been read.
        /// </summary>
        public TextBoxFormField(FormField model, string value, UnitOfMeasure uom, bool hasBeenSet, Action<DynamicFormField> updatedAction, Action triggerValidationAction)
            : base(model, value, uom, hasBeenSet, null, triggerValidationAction)
        {
            if (Config.DataBinding == "PurchaseOrder")
            {
                Value = AppData.CurrentAction.GetActionData<string>(ActionDataType.PurchaseOrder);
            }

            UpdatedAction = updatedAction;
            // Runs after the purchase-order load, so a generated default replaces any value read
            // from the action.
            if (ShouldSetDefault)
            {
                Value = IoC.Resolve<DefaultValueFactory>().Generate(Config.DefaultValue);
            }
        }

        public virtual string Value
        {
            get { return FieldValue; }
            set
            {
                // Writing through the same binding keeps the current action's purchase order in
                // step with what the field shows.
                if (Config.DataBinding == "PurchaseOrder")
                {
                    AppData.CurrentAction.SetActionData(ActionDataType.PurchaseOrder, value);
                }

                FieldValue = value;
            }
        }

        public void SetScannedValue(string scannedValue)
        {
            // The compound pattern is applied only when scanning is supported, a pattern is
            // configured and the scan is non-empty. Otherwise the raw scan, even an empty one,
            // becomes the value.
            if (HasScanningSupport() && Config.CompoundScanPattern.HasValue() && scannedValue.HasValue())
            {
                var compoundBarcodeService = new DynamicFormCompoundBarcodeService(Config.CompoundScanPattern);
                Value = compoundBarcodeService.ProcessCompoundScanPattern(FieldName, scannedValue);
            }
            else
            {
                Value = scannedValue;
            }
        }

        public bool IsMultiLine => Config.NumberOfLinesForTextBox > 1;

        /// <summary>
        /// A MaxLen of zero or less means no length limit.
        /// </summary>
        public bool HasMaxLength => MaxLength > 0;

        public int MaxLength => Config.MaxLen;

        /// <summary>
        /// Falls back to the Alpha keypad when the config sets none.
        /// </summary>
        public KeypadActions KeypadAction => Config.KeypadAction.HasValue ? (KeypadActions)Config.KeypadAction.Value : KeypadActions.Alpha;

        public bool SupportsScanning => HasScanningSupport();

        /// <summary>
        /// Checks run in order, and the first failure is returned.
        /// </summary>
        public override ValidationResult Validate()
        {
            if (IsRequired && Value.DoesNotHaveValue())
            {
                return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
            }

            if (Config.DependsOn.HasValue())
            {
                // A bracketed DependsOn is evaluated as an expression. Otherwise it names a field,
                // and this field becomes required when that one has a value.
                if (Config.DependsOn.StartsWith("[") && Config.DependsOn.EndsWith("]"))
                {
                    var expression = Config.DependsOn.TrimStart('[').TrimEnd(']');
                    if (DependsOnExpressionSatisfied(expression) && Value.DoesNotHaveValue())
                    {
                        return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
                    }
                }
                else if (DependentFieldHasValue(Config.DependsOn) && Value.DoesNotHaveValue())
                {
                    return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRequiredMessage.FormatUsing(Label));
                }
            }

            // The pattern check applies only to non-empty values, and the config's own failure
            // message wins over the generic one.
            if (Config.ValidationPattern.HasValue() && Value.HasValue())
            {
                var specification = new ValidationPatternVerifier(Config.ValidationPattern);
                if (!specification.IsSatisfiedBy(Value))
                {
                    return ValidationResult.Invalid(Config.FailedValidationMessage.ValueOr(LocalizableStrings.DynamicFieldInvalidMessage.FormatUsing(Label)));
                }
            }

            // The range applies when either bound is non-zero and the text parses to a decimal.
            // Example: with bounds 1 and 10, the value "12" fails and the message shows 1 and 10.
            // A bound of 3.14159 would be shown as 3.1416.
            if (Config.MinValue != 0 || Config.MaxValue != 0)
            {
                var value = FieldValue.ToInvariantNullableDecimal();

                if (value.HasValue && (value < Config.MinValue || value > Config.MaxValue))
                {
                    return ValidationResult.Invalid(LocalizableStrings.DynamicFieldRangeMessage.FormatUsing(Label, Config.MinValue.ToString(DecimalFormat), Config.MaxValue.ToString(DecimalFormat)));
                }
            }

            return ValidationResult.Valid();
        }

        public override string ToDebugString()
        {
            var builder = new StringBuilder();

            if (Config.ValidationPattern.HasValue())
            {
                builder.AppendLine("  Validation pattern: {0}".FormatUsing(Config.ValidationPattern));
            }

            return base.ToDebugString() + builder?.ToString();
        }
    }
}
