/*
 * Holds form fields and a display index; unlike most options here, it does not implement
 * IControllerOptions.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class DynamicFormComponentOptions
{
    public IEnumerable<FormField> FormFields { get; set; }
    public int DisplayIndex { get; set; }
}
