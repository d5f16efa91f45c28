using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

/// <summary>
/// Maps the device <see cref="Models.DeviceConfig"/> into the small DPY-wire
/// <see cref="Dpy.Inputs.DeviceConfig"/> that <c>DpyRequestFactory.Build</c> consumes.
/// </summary>
public static class DeviceConfigMapper
{
    /// <summary>
    /// Missing strings become empty rather than null, leaving the validator to report them as
    /// missing fields.
    /// </summary>
    public static Dpy.Inputs.DeviceConfig ToInput(Models.DeviceConfig config) => new(
        config.RucCompany ?? "",
        config.TaxAuthorizationNumber,
        config.TaxAuthorizationNumberStartDate ?? "");
}
