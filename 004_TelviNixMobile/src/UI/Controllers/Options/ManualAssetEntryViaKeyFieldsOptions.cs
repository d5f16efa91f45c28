/*
 * Holds a single flag telling the manual key-field asset entry controller whether a matching asset
 * must be found.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ManualAssetEntryViaKeyFieldsOptions : IControllerOptions
    {
        #region Properties

        public bool RequiresAssetToBeFound { get; set; }

        #endregion Properties
    }
}
