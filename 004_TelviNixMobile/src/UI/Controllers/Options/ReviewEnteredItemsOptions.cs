/*
 * Passes the full list of entered items to the review screen.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ReviewEnteredItemsOptions : IControllerOptions
    {
        public List<IEnteredItem> AllEnteredItems { get; set; }
    }
}
