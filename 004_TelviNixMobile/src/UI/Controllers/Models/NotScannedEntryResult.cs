/*
 * Wraps a list of not-scanned asset entries as one result object.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class NotScannedEntryResult
    {
        public List<NotScannedAssetEntry> Assets { get; set; }
    }
}
