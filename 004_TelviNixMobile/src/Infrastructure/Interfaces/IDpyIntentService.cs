/*
 * Checks whether DpyMovil is installed and sends it a DpyRequest, awaiting a DpyResponse.
 */
using TelviNix.Mobile.Core.Services.Dpy;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IDpyIntentService
{
    bool IsDpyMovilInstalled();
    Task<DpyResponse> SendNreAsync(DpyRequest request);
}
