using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A page of the home screen: its title and its actions by position, with empty actions where
    /// a position holds none.
    /// </summary>
    public class HomeActionPage
    {
        public string PageTitle { get; set; }
        public List<MobileAction> Actions { get; set; }
    }
}
