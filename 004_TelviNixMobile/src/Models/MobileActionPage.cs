/*
 * A page of mobile actions, with checks for whether one page, or any of several pages, contains an
 * action from a given set of ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class MobileActionPage
    {
        public int TId { get; set; }
        public string Name { get; set; }
        public int PageNumber { get; set; }
        public List<MobileAction> Actions { get; set; }

        public bool IncludesAny(IEnumerable<int> mobileActionIds)
        {
            // Actions must be non-null; an empty id set gives false.
            return Actions.Any(a => mobileActionIds.Contains(a.TId));
        }
    }

    public static class MobileActionPageExtensions
    {
        public static bool IncludesAny(this IEnumerable<MobileActionPage> pages, IEnumerable<int> mobileActionIds)
        {
            return pages.Any(p => p.IncludesAny(mobileActionIds));
        }
    }
}
