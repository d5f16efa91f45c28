/*
 * Shows a read-only modal of order notes, titled with the notes' own label. The Done button closes
 * it the same way as a cancel, because nothing on the screen can be edited.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public class OrderNotesController : BaseModalController<IOrderNoteAdapter, OrderNotesController>
{
    private readonly OrderNotes orderNotes;

    public OrderNotesController(IOrderNoteAdapter adapter, OrderNotes orderNotes) : base(adapter)
    {
        this.orderNotes = orderNotes;
    }

    public static void Create(IOrderNoteAdapter adapter, OrderNotes orderNotes) =>
        new OrderNotesController(adapter, orderNotes);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = orderNotes.Label;
        Adapter.OrderNotes = orderNotes.Notes;
        Adapter.Done = () => Adapter.CancelAndDismiss();
    }
}
