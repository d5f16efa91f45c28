using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// One label of a lot with the quantities selected to print and reprint. Labels not yet printed
    /// can be printed; labels already printed can be reprinted.
    /// </summary>
    public class PrintableLabelQuantity
    {
        public LotLabelType LabelType { get; set; }

        public string DisplayDescription { get; set; }

        public LotLabelData LabelData { get; set; }

        /// <summary>
        /// The number of assets of the lot that this label covers.
        /// </summary>
        public int TotalAssetQuantity { get; set; }

        public int PrintedQuantity { get; set; }

        public int PrintQuantity { get; set; }

        public int ReprintQuantity { get; set; }

        public LotLabelReprintReason ReprintReason { get; set; }

        [JsonIgnore]
        public int MaxPrintQuantity => System.Math.Max(0, TotalAssetQuantity - PrintedQuantity);

        [JsonIgnore]
        public int MaxReprintQuantity => System.Math.Min(PrintedQuantity, TotalAssetQuantity);

        [JsonIgnore]
        public bool AtLeastOneLabelSelected => PrintQuantity > 0 || ReprintQuantity > 0;

        /// <summary>
        /// A reprint needs a valid reason.
        /// </summary>
        [JsonIgnore]
        public bool IsMissingRequiredReprintReason => ReprintQuantity > 0 && (ReprintReason == null || !ReprintReason.IsValid);

        /// <summary>
        /// Counts the selected prints as printed and clears the selection.
        /// </summary>
        public void SelectedQuantityPrinted()
        {
            PrintedQuantity += PrintQuantity;
            PrintQuantity = 0;
            ReprintQuantity = 0;
            ReprintReason = null;
        }
    }

    public static class PrintableLabelQuantityExtensions
    {
        /// <summary>
        /// The assets of the lot, counted on its lot labels.
        /// </summary>
        public static int AssetQuantity(this IEnumerable<PrintableLabelQuantity> quantities) =>
            quantities?.Where(q => q.LabelType == LotLabelType.Lot).Sum(q => q.TotalAssetQuantity) ?? 0;

        /// <summary>
        /// The lot labels already printed.
        /// </summary>
        public static int PrintedLabelQuantity(this IEnumerable<PrintableLabelQuantity> quantities) =>
            quantities?.Where(q => q.LabelType == LotLabelType.Lot).Sum(q => q.PrintedQuantity) ?? 0;

        public static List<PrintableLabelQuantity> ToPrintableLabelQuantities(this IEnumerable<PrintableLabel> labels) =>
            labels?.Select(l => new PrintableLabelQuantity
            {
                LabelType = (LotLabelType)l.LabelType,
                DisplayDescription = l.Description,
                LabelData = l.LabelData,
                TotalAssetQuantity = l.AssetQuantity,
                PrintedQuantity = l.PrintedQuantity
            }).ToList() ?? new List<PrintableLabelQuantity>();
    }
}
