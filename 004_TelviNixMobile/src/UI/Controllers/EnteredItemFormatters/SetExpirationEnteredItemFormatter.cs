/*
 * Shows an asset entry's expiration as its custom detail. ExpDate is labeled UTC without shifting,
 * converted to local time and formatted as a current-culture short date; other entries get an
 * empty string.
 */
using System.Globalization;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.EnteredItemFormatters
{
    public class SetExpirationEnteredItemFormatter : EnteredItemFormatter
    {
        public SetExpirationEnteredItemFormatter()
        {
            CustomDetailFunc = enteredItem =>
                enteredItem is AssetEntry { ExpDate: not null } assetEntry
                    ? DateTime.SpecifyKind(assetEntry.ExpDate.Value, DateTimeKind.Utc).ToLocalTime()
                        .ToShortDateStringZero(CultureInfo.CurrentCulture)
                    : string.Empty;
        }
    }
}
