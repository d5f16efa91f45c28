/*
 * Decides before a lookup whether to skip it for an action, tag and serial, with a message for
 * skips.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators
{
    public interface IPreLookupValidator
    {
    bool ShouldSkipLookupFor(IAction action, Tag tag, string serialNumber); 
    string SkipLookupMessage { get; }
    }
}
