using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.Validators;

/// <summary>
/// Implementation of the <see cref="IPreLookupValidator"/> for Audit style scans and searches.
/// </summary>
public class AuditPreLookupValidator : IPreLookupValidator
{
    #region FIELDS

    /// <summary>
    /// Caches the tracknum or serial number that was already found.
    /// </summary>
    private string identifierUsed;

    #endregion

    #region PROPERTIES

    /// <summary>
    /// Message to share when skipping this lookup.
    /// </summary>
    public string SkipLookupMessage => 
        LocalizableStrings.AssetAlreadyFoundMessage.FormatUsing(identifierUsed);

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
    {
        var auditAction = action.CastAs<IAuditAction>();
        if (auditAction == null)
            return false;

        // Only assets already marked found count; a missing status or asset list yields an empty
        // set and no skip.
        var audits = auditAction.AuditStatusInfo?.ValidAuditAssets?.Where(caai => caai.IsFound) ??
                     new List<AuditAssetInfo>();

        // The tag takes precedence over the serial number; identifierUsed keeps the value checked
        // so SkipLookupMessage can name it.
        if (tag?.Value.HasValue() == true)
        {
            var trackNum = tag.Value;
            identifierUsed = trackNum;
            return audits.Any(aa => aa.TrackNum == trackNum);
        }

        if (serialNumber.HasValue())
        {
            identifierUsed = serialNumber;
            return audits.Any(aa => aa.CrossRef == serialNumber);
        }

        return false;
    }

    #endregion
}
