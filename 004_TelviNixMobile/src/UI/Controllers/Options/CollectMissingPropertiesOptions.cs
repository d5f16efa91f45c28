/*
 * Passes the form fields to fill in, plus whether a serial number should also be collected.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectMissingPropertiesOptions : IControllerOptions
{
    public List<FormField> FormFields { get; set; }
    public bool ShouldCollectSerialNumber { get; set; }
}
