/*
 * Modal that displays the order notes text set by logic.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IOrderNoteAdapter : IModalAdapter
{
    string OrderNotes { set; }
}
