/*
 * View that summarises analysis entries along with method, barcode, lot number and user. It also
 * exposes a context menu for entry actions and a DeselectAll call to clear the selection.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface IAnalysisSummaryAdapter : ISupportSaveAddMoreAdapter
{
    bool ShowAnalyteModificationButtons { set; }
    string AnalysisMethod { set; }
    string Barcode { set; }
    string LotNumber { set; }
    string UserName { set; }
    /// <summary>
    /// WarningMessage is the only member here with a getter, so callers can read it as well as set
    /// it.
    /// </summary>
    string WarningMessage { get; set; }
    Action<AnalysisEntry> AnalyteTypeSelected { set; }
    Func<Task> AddAnalysis { set; }
    IContextMenuComponentAdapter ContextMenuComponent { get; }
    List<AnalysisEntry> AnalysisEntries { set; }
    void DeselectAll();
}
