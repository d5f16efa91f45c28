/*
 * Picks the date validation mode for a form field config and a custom asset info type.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.DynamicForms;

public interface IDateValidationModeSelector
{
    DateValidationMode GetValidationMode(FormFieldConfig config, int customAssetInfoTypeId);
}
