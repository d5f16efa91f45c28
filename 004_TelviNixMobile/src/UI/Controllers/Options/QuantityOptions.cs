/*
 * Configures a quantity input with a label, a suffix, bounds from MinQuantity (default 0) to
 * MaxQuantity (default 999999), decimal support and a change callback.
 */
using System;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class QuantityOptions : IControllerOptions
    {
        public string Label { get; set; }

        public string Suffix { get; set; }

        public int MinQuantity { get; set; }

        public int MaxQuantity { get; set; } = 999999;

        public Action OnQuantityChanged { get; set; }

        public bool SupportsDecimals { get; set; }
    }
}
