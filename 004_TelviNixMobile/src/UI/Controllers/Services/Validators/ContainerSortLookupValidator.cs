using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators;

/// <summary>
/// Implementation of the <see cref="IPreLookupValidator"/>  for container sorting scans and searches.
/// </summary>
public class ContainerSortLookupValidator : IPreLookupValidator
{
    #region PROPERTIES

    /// <summary>
    /// Message to share when skipping this lookup.
    /// </summary>
    public string SkipLookupMessage => 
        LocalizableStrings.CannotAddContainerToItselfMessage;

    #endregion

    #region METHODS

    /// <summary>
    /// Check if the lookup for the specific action and tag/serial number should be skipped.
    /// </summary>
    /// <param name="action">The currently executing <see cref="IAction"/>.</param>
    /// <param name="tag">The tag of the asset being checked.</param>
    /// <param name="serialNumber">The serial number of the asset being checked.</param>
    /// <returns>True if the lookup should be skipped.</returns>
    public bool ShouldSkipLookupFor(IAction action, Tag tag, string serialNumber)
        => action.CastAs<BaseSortContainerAction>().Container.Tag.Equals(tag);

    #endregion
}
