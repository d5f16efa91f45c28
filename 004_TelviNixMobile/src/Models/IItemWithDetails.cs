namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The various fields that can be displayed in a item lookup.
    ///
    /// PrimaryText should be realized in a display context.
    /// SecondaryText and TertiaryText can optionally be displayed in other contexts.
    /// </summary>
    public interface IItemWithDetails
    {
        /// <summary>
        /// Always shown, while the other two fields are optional.
        /// </summary>
        string PrimaryText { get; }

        string SecondaryText { get; }

        string TertiaryText { get; }

        /// <summary>
        /// Marks a placeholder row shown when a search returns nothing, so it is not treated as a
        /// real item.
        /// </summary>
        bool IsNoResultsItem { get; }
    }
}
