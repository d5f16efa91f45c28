/*
 * Options handed to a controller: an analysis entry, its post-fill analyte rule rows, and whether
 * asset analytes may be modified.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class AnalysisDetailsOptions : IControllerOptions
    {
        public AnalysisEntry AnalysisEntry { get; set; }
        public PostFillAnalyteTypeRuleAnalytes[] AnalyteTypeRuleAnalytes { get; set; }
        public bool CanModifyAssetAnalytes { get; set; }
    }
}
