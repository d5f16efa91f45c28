namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Defines the physical fields that need to be implemented by all result items in <see cref="UIList.MultiSelectPage"/> and <see cref="UIList.SearchableSimpleListPage"/> 
    /// </summary>
    /// <remarks>
    /// Note that any select item implementing this interface that is intended to be the model of it's own Page shouldn't use the new type.
    /// That's because existing infrastructure exists to translate a bunch of the older types to the interface.
    ///
    /// For instance, use LinkItem for a new SimpleListPage rather than SimpleListPage&lt;LinkItem&gt;.
    /// </remarks>
    public interface ISelectableItem
    {
        /// <summary>
        /// ItemId has to be a nullable type, since in some scenarios you have results that aren't associated with explicit IDs.
        /// </summary>
        int? ItemId { get; }

        /// <summary>
        /// Name shown in the list row.
        /// </summary>
        string ItemDisplayName { get; }

        string ItemDescription { get; }
    }
}
