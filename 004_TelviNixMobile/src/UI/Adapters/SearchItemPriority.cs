/*
 * Search item priorities numbered from 1 (Urgent) to 4 (Low); the enum's default zero matches no
 * member.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum SearchItemPriority
    {
        Urgent = 1,
        High,
        Normal,
        Low,
    }
}
