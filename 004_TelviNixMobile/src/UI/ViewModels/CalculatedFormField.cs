/*
 * Computes a decimal field's value from an expression whose [FF:id] tokens name other form fields.
 * Each token is replaced by that field's current value in the current action, and
 * DataTable.Compute evaluates the result once, in the constructor. For example, "[FF:12] * 2" with
 * field 12 holding "3.5" becomes "3.5 * 2" and yields 7.
 */
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class CalculatedFormField : DecimalFormField
    {
        private readonly IFormFieldRepository formFieldRepository;

        public CalculatedFormField(FormField model, string value, bool hasBeenSet, System.Action<DynamicFormField> updatedAction, System.Action triggerValidationAction)
            : base(model, value, null, hasBeenSet, updatedAction, triggerValidationAction)
        {
            formFieldRepository = IoC.Resolve<IFormFieldRepository>();

            // A null result from the calculation leaves FieldValue null. A decimal is written in
            // invariant culture.
            var calculatedValue = CalculateValueFor();
            FieldValue = calculatedValue?.ToString(CultureInfo.InvariantCulture);
        }

        private decimal? CalculateValueFor()
        {
            // The lazy quantifier makes each token end at its own closing bracket, so
            // "[FF:1]+[FF:2]" gives two matches, not one.
            var formFieldRegex = new Regex(@"\[FF:(.*?)\]");

            var matches = formFieldRegex.Matches(Config.CalculatedExpression);

            var expressionToParse = Config.CalculatedExpression;

            foreach (var match in matches)
            {
                var formFieldWithWrapper = match.ToString();

                if (formFieldWithWrapper.DoesNotHaveValue()) continue;

                // Any token whose id is not an integer, names no known field, or whose value is
                // not a decimal abandons the whole calculation with null.
                if (!int.TryParse(formFieldWithWrapper.Replace("[FF:", "").Replace("]", ""), out int formFieldId))
                {
                    return null; 
                }

                if (formFieldRepository.GetFormFieldFor(formFieldId) == null)
                {
                    return null;
                }

                var value = AppData.CurrentAction.GetDynamicFormFieldValue(formFieldId, Config.CustomAssetInfoTypeId);

                var decimalValue = value.ToInvariantNullableDecimal();

                if (!decimalValue.HasValue)
                {
                    return null;
                }

                // The raw value text is substituted, not the parsed decimal. Every occurrence of
                // the same token is replaced at once.
                expressionToParse = expressionToParse.Replace(formFieldWithWrapper, value);
            }

            var dataTable = new DataTable();
            return dataTable.Compute(expressionToParse, "").ToString().ToNullableDecimal();
        }
    }
}
