/*
 * A selectable analytic instrument whose ISelectableItem members mirror Id and Name, with no
 * description.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class AnalyticInstrument : ISelectableItem
    {
        public int Id { get; set; } = default(int);
        public string Name { get; set; }

        public int? ItemId => Id;
        public string ItemDisplayName => Name;
        public string ItemDescription => null;

        /// <summary>
        /// Starts as an empty list, so it is null only if set to null.
        /// </summary>
        public List<AnalyticPrinciple> PrincipleOptions { get; set; } = new List<AnalyticPrinciple>();
    }
}
