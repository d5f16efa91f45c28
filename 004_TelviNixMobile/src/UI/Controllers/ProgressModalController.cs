using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Base class for controllers of modal screens that report progress to their own adapters
    /// </summary>
    public class ProgressModalController<TController> : BaseModalController<IProgressAdapter, TController>
        where TController : BaseModalController<IProgressAdapter, TController>
    {
        public ProgressModalController(IProgressAdapter adapter) : base(adapter)
        {
        }

        protected void ReportProgress(int current, int total)
        {
            //increment at start so % doesn't get up to 100
            total++;
            var pct = (int) ((float) current / total * 100);
            ReportProgress(pct);
        }

        protected void ReportProgress(int percent)
        {
            // The bar is held at 1 or more so it never looks empty, but the text shows the real
            // value, which can be 0%.
            Adapter.CompletionPercentage = percent < 1 ? 1 : percent;
            Adapter.CompletionPercentageString = "{0}%".FormatUsing(percent);
        }
    }
}
