/*
 * Validates a scanned item under write-only scan options and gives a localized error message for
 * each item.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Specifications;

public interface IScannedItemSpecification
{
    ScanItemsOptions Options { set; }

    string LocalizedErrorMessageFor(ScannedItem scanned);

    bool IsSatisfiedBy(ScannedItem scanned);
}
