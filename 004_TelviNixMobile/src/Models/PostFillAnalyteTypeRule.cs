namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A rule choosing which analytes to test; each filter is a comma-separated id list, "-1"
    /// matching any id.
    /// </summary>
    public class PostFillAnalyteTypeRule
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string ActionIdFilter { get; set; }
        public string LocationIdFilter { get; set; }
        public string AssetCatIdFilter { get; set; }
        public string AssetGroupIdFilter { get; set; }
        public string AssetTypeIdFilter { get; set; }
        public string ProductCodeFilter { get; set; }
    }
}
