using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// The placeholder row of an empty item list: shows only the "no results" text and is marked so
    /// that it is never taken for a real item.
    /// </summary>
    public class NoResultsItemWithDetails : IItemWithDetails
    {
        public NoResultsItemWithDetails(string text)
        {
            PrimaryText = text;
        }

        public string PrimaryText { get; }

        public string SecondaryText => null;

        public string TertiaryText => null;

        public bool IsNoResultsItem => true;

        public override string ToString() => PrimaryText;
    }
}
