/*
 * Adapts either a Location or a Holder to the common ISelectableItem shape so both kinds can sit
 * in one selection list, while RawObject keeps the source object for callers to cast back.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.DataSources
{
    public class LocationOrHolder : ISelectableItem
    {
        public LocationOrHolder()
        {
        }

        public LocationOrHolder(Location location)
        {
            ItemId = location.TId;
            ItemMId = location.MId;
            ItemDisplayName = location.Name;
            RawObject = location;
        }

        public LocationOrHolder(Holder holder)
        {
            ItemId = holder.TId;
            ItemMId = holder.MId;
            ItemDisplayName = holder.DisplayName;
            // Only holders get a description, taken from FullName; items built from a location
            // leave ItemDescription null.
            ItemDescription = holder.FullName;
            RawObject = holder;
        }

        public int? ItemId { get; set; }
        public string ItemMId { get; set; }
        public string ItemDisplayName { get; set; }
        public string ItemDescription { get; set; }
        public object RawObject { get; set; }
    }
}
