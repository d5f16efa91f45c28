namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ViewNotesOptions : IControllerOptions
    {
        /// <summary>
        /// The title for the view.
        /// </summary>
        public string ViewTitle { get; set; }

        /// <summary>
        /// Text to show below the sub-title.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Notes to display in the controller
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Whether the notes view offers printing.
        /// </summary>
        public bool PrintingEnabled { get; set; }
    }
}
