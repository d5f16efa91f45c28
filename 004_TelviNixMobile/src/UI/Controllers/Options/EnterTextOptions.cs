/*
 * Configures a text-entry screen with a title, hint, instructions and starting value.
 */
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class EnterTextOptions : IControllerOptions
    {
        #region Properties

        public string Title { get; set; }

        public string Hint { get; set; }

        public string Instructions { get; set; }

        public string InitialValue { get; set; }

        /// <summary>
        /// Both button labels default to the same localized Done string, so each one must be set on
        /// its own to differ.
        /// </summary>
        public string ImeDoneLabel { get; set; } = LocalizableStrings.Done;

        public string DoneLabel { get; set; } = LocalizableStrings.Done;

        #endregion Properties
    }
}
