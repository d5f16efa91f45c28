/*
 * Intake details view with a holder search row, a notes label and a notes input.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceIntakeDetailsAdapter : IActionAdapter
{
    ISearchableRowComponentAdapter? HolderSearch { get; }
    string? NotesLabel { set; }
    Input<string> Notes { set; }
}
