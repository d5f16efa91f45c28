/*
 * A selectable analytic principle that exposes Id as ItemId and Name as its display name, with no
 * description.
 */
namespace TelviNix.Mobile.Models
{
    public class AnalyticPrinciple: ISelectableItem
    {
        public int Id { get; set; } = default(int);
        public string Name { get; set; }

        public int? ItemId => Id;
        public string ItemDisplayName => Name;
        public string ItemDescription => null;
    }
}
