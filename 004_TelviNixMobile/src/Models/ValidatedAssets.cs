using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Simple data structure that allows for storing of valid asset results, along with information on whether or not invalid asset information was found.
    /// </summary>
    public class ValidatedAssets
    {
        /// <summary>
        /// Creates an instance of the ValidatedAssets class, using the default invalid assets message and title.
        /// </summary>
        /// <param name="validAssets">Contains only valid (confirmed against server) assets.</param>
        public ValidatedAssets(IEnumerable<ItemEntryResult> validAssets)
        {
            // The sequence is stored as given, not copied, so it can be enumerated again lazily.
            this.ValidAssets = validAssets;
            this.InvalidAssetsMessage = LocalizableStrings.InvalidAssetsMessage;
            this.InvalidAssetsTitle = LocalizableStrings.InvalidAssetsTitle;
        }

        /// <summary>
        /// Creates an instance of the ValidatedAssets class. Optionally specify an arbitrary message to display to the user in the case of invalid assets.
        /// </summary>
        /// <param name="validAssets">Contains only valid (confirmed against server) assets.</param>
        /// <param name="foundInvalidAssets">True if any of the assets scanned were invalid (failed server validation).</param>
        /// <param name="invalidAssetsMessage">Message to show the user in the case of scanned invalid assets. The contents of the Asset Entry field are displayed within curly-brackets "{}".</param>
        /// <param name="invalidAssetTitle">Title of the message to show the user in the case of scanned invalid assets.</param>
        public ValidatedAssets(IEnumerable<ItemEntryResult> validAssets, bool foundInvalidAssets, string invalidAssetsMessage, string invalidAssetTitle)
        {
            // The message and title are stored as given; null means no text to show the user.
            this.ValidAssets = validAssets;
            this.FoundInvalidAssets = foundInvalidAssets;
            this.InvalidAssetsMessage = invalidAssetsMessage;
            this.InvalidAssetsTitle = invalidAssetTitle;
        }

        /// <summary>
        /// Contains only valid (confirmed against server) assets.
        /// </summary>
        public IEnumerable<ItemEntryResult> ValidAssets { get; }

        /// <summary>
        /// True if any of the assets scanned were invalid (failed server validation).
        /// </summary>
        public bool FoundInvalidAssets { get; }

        /// <summary>
        /// Message to show the user in the case of scanned invalid assets. The contents of the Asset Entry field are displayed within curly-brackets "{}".
        /// </summary>
        public string InvalidAssetsMessage { get; }

        /// <summary>
        /// Title of the message to show the user in the case of scanned invalid assets.
        /// </summary>
        public string InvalidAssetsTitle { get; }
    }
}
