/*
 * A location that also stores when the truck was selected and its custom info values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class Truck : Location
    {
        public DateTime DateSelected { get; set; }
        public List<CustomInfo> CustomInfo { get; set; } = new List<CustomInfo>();
        /// <summary>
        /// Returns null if the list is null or no entry has that type id.
        /// </summary>
        public string GetCustomInfoDisplayValue(int typeId) => CustomInfo?.FirstOrDefault(ci => ci.TypeId == typeId)?.DisplayValue;
        /// <summary>
        /// Compared with UtcNow, so DateSelected must be UTC; a truck selected at 08:00 UTC has
        /// expired once more than 16 hours have passed, after midnight UTC.
        /// </summary>
        public bool Expired() => (DateTime.UtcNow - DateSelected) > TimeSpan.FromHours(16);
    }
}
