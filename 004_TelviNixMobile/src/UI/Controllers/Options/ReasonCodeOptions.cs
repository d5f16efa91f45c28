/*
 * Passes a reason code type, the item's display name and description, and a difference reason code
 * to a reason-code controller.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ReasonCodeOptions : IControllerOptions
    {
        #region Properties

        public DifferenceReasonCodeType ReasonCodeType { get; set; }

        public string ItemDisplayName { get; set; }

        public string ItemDescription { get; set; }

        public DifferenceReasonCode ReasonCode { get; set; }

        #endregion Properties
    }
}
