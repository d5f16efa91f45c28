/*
 * Wraps a nullable PrinterLanguage so languages can be offered as selectable items. Only the
 * language itself is written to JSON; the id is the enum's integer value and the display name is
 * its ToString text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing;

namespace TelviNix.Mobile.Models
{
    public class SelectablePrinterLanguage : ISelectableItem
    {
        public SelectablePrinterLanguage(PrinterLanguage? printerLanguage)
        {
            PrinterLanguage = printerLanguage;
        }
        public PrinterLanguage? PrinterLanguage { get; set; }
        [JsonIgnore]
        public int? ItemId => (int?)PrinterLanguage;
        [JsonIgnore]
        public string ItemDisplayName => PrinterLanguage?.ToString();
        [JsonIgnore]
        public string ItemDescription => null;

        /// <summary>
        /// Builds a new list holding every enum value each time it is read.
        /// </summary>
        public static List<SelectablePrinterLanguage> ValidTypes
            => Enum<PrinterLanguage>.AllItems.Select(pt => new SelectablePrinterLanguage(pt)).ToList();
    }
}
