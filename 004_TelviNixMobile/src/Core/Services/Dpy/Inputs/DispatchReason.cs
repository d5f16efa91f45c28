/*
 * Dispatch reasons, each pinned to an explicit numeric code: 1 or 7.
 */
namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

public enum DispatchReason
{
    Sale = 1,
    BranchTransfer = 7
}
