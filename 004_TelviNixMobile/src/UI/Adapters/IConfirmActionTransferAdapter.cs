/*
 * View offering either to save, or to save and then transfer, each as an async action.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IConfirmActionTransferAdapter : IActionAdapter
{
    string TransferInstruction { set; }
    string SaveAndTransferButtonText { set; }
    Func<Task> Save { set; }
    Func<Task> SaveAndTransfer { set; }
}
