/*
 * Pre-lookup validator that lets every lookup proceed. SkipLookupMessage is never assigned, so it
 * stays null.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators;

public class NeverSkipLookupValidator : IPreLookupValidator
{
    public bool ShouldSkipLookupFor(IAction action, Tag tag, string serialNumber)
    {
        return false;
    }

    public string SkipLookupMessage { get; }
}
