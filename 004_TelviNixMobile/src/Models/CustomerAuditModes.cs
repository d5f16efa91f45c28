/*
 * Chooses whether customer audits run offline or online.
 */
namespace TelviNix.Mobile.Models
{
    public enum CustomerAuditModes
    {
        Offline = 0,
        Online = 1
    }
}
