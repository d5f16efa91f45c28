/*
 * Keys that select one of two carriers: Nsa or Draravo.
 */
namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

public enum CarrierKey
{
    Nsa,
    Draravo
}
