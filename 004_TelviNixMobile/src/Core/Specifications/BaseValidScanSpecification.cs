/*
 * Common base for scan specifications: a check, its localized error message, and scan options that
 * callers set but only subclasses can read.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Specifications
{
    public abstract class BaseValidScanSpecification : IScannedItemSpecification
	{
		public ScanItemsOptions Options { protected get; set; }

		public abstract bool IsSatisfiedBy(ScannedItem item);

		public abstract string LocalizedErrorMessageFor(ScannedItem scanned);
	}
}
