namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A list entry given only by its id and the text shown for it.
    /// </summary>
    public class GenericSelectableItem : ISelectableItem
    {
        public int? ItemId { get; set; }
        public string ItemDisplayName { get; set; }
        public string ItemDescription { get; set; }
    }
}
