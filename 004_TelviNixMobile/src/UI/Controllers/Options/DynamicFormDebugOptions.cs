/*
 * Carries only the integer id of the form to show.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class DynamicFormDebugOptions : IControllerOptions
{
    public int FormId { get; set; }
}
