/*
 * Declares the view for choosing an analysis method, an optional test time and a scanned lot
 * number. The controller pushes option lists, selections and callbacks through set-only members,
 * so it cannot read any of them back from the view.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAnalysisLotNumberAndMethodAdapter : IActionAdapter
{
    bool AnalysisTestTimeVisible { set; }
    string WarningMessage { set; }
    AnalysisMethod SelectedAnalysisMethod { set; }
    AnalysisTestTimes SelectedAnalysisTestTime { set; }
    /// <summary>
    /// Each option pairs its enum value with display text, and the matching selection callback
    /// receives that same tuple shape.
    /// </summary>
    IEnumerable<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> AnalysisMethods { set; }
    IEnumerable<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> AnalysisTestTimes { set; }
    Input<ScannedItem> LotNumberInput { set; }
    Action<(AnalysisMethod AnalisisMethodE, string AnalisisMethodC)> OnAnalysisMethodSelected { set; }
    Action<(AnalysisTestTimes AnalysisTestTimes, string AnalysisTestTimeS)> OnAnalysisTestTimeSelected { set; }
    Func<Task> OnScanLotNumber { set; }
}
