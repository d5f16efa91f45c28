/*
 * Formats one asset history entry for display by turning raw origin, location, invoice and holder
 * text into localized lines. A raw value that has no text yields an empty string. The write-only
 * setters leave only the formatted forms readable.
 */
using System;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.ViewModels
{
	public class AssetHistoryItemViewModel
	{
		public string Action { get; set; }
        public int ActionId { private get; set; }
		public DateTime Date { private get; set; }
		public string Location { private get; set; }
		public string Origin { private get; set; }
        public string Invoice { get; set; }
        public string HolderStr { get; set; }

		public bool AssetMoved => Origin.HasValue() && Location.HasValue();
		public string DisplayOrigin => Origin.HasValue() ? LocalizableStrings.AssetHistoryOrigin.FormatUsing(Origin) : string.Empty;
		public string DisplayLocation
		{
			get
			{
                // For these three action ids the "to" wording is used even when no origin is
                // recorded.
                if (ActionId == 46 || ActionId == 55 || ActionId == 56)
				{
					return LocalizableStrings.AssetHistoryResultingLocationTo.FormatUsing(Location);
				}

				// Otherwise "to" is used only when both origin and location are present; a
				// location alone reads as "at".
				if (AssetMoved)
				{
					return LocalizableStrings.AssetHistoryResultingLocationTo.FormatUsing(Location);
				}

				return LocalizableStrings.AssetHistoryResultingLocationAt.FormatUsing(Location);
			}
		}

		public string DisplayDate => Date.ToLocalTimeString();
		public string DisplayInvoice => Invoice.HasValue() ? LocalizableStrings.AssetHistoryResultingInvoice.FormatUsing(Invoice) : string.Empty;
        public string DisplayHolderStr => HolderStr.HasValue() ? LocalizableStrings.AssetHistoryResultingHolderStr.FormatUsing(HolderStr) : string.Empty;
	}
}
