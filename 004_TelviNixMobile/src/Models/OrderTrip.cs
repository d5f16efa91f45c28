/*
 * Holds a selected trip with its number, its priority (Standard by default) and when it was
 * chosen. It is shown as a selectable item by trip number.
 */
using System;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class OrderTrip : ISelectableItem
    {
        public string TripNumber { get; set; }

        public OrderPriority Priority { get; set; } = OrderPriority.Standard;

        public DateTime DateSelected { get; set; }

        public bool IsAdHocTrip { get; set; }

        public bool Expired()
        {
            // DateSelected is compared with UtcNow, so it must be in UTC for the 16-hour window to
            // hold. Exactly 16 hours is not yet expired.
            return DateTime.UtcNow - DateSelected > TimeSpan.FromHours(16);
        }

        [JsonIgnore] public int? ItemId => null;

        [JsonIgnore] public string ItemDisplayName => TripNumber;

        [JsonIgnore] public string ItemDescription => null;
    }
}
