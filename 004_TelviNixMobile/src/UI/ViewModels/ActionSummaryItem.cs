/*
 * Plain data holder for one line of an action summary, with text, counts and an indentation depth.
 */
namespace TelviNix.Mobile.UI.ViewModels
{
    public class ActionSummaryItem
    {
        public string LabelText { get; set; }
        public string ValueText { get; set; }
        public string AssetCount { get; set; }
        public string SecondaryCount { get; set; }
        public int IndentationLevel { get; set; }
    }
}
