/*
 * Shows a modal note editor prefilled with an existing note. Done returns the edited text, and
 * Cancel dismisses the editor without a result.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public class EnterNotesController : BaseModalController<IEnterNotesAdapter, EnterNotesController>
{
    private readonly string existingNote;

    private Input<string> noteInput;

    public EnterNotesController(IEnterNotesAdapter adapter, string existingNote)
        : base(adapter)
    {
        this.existingNote = existingNote;
    }

    /// <summary>
    /// Builds the controller without keeping or returning a reference to it.
    /// </summary>
    public static void Create(IEnterNotesAdapter adapter, string existingNotes)
    {
        new EnterNotesController(adapter, existingNotes);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleEnterNotes;

        // The input starts from the existing note, so Done passes on its current, possibly edited,
        // value.
        noteInput = new Input<string>(existingNote, null, null);

        Adapter.Note = noteInput;
        Adapter.Done = delegate
        {
            Adapter.SuccessAndDismiss(noteInput.Value);
        };
        Adapter.Cancel = delegate
        {
            Adapter.DismissKeyboard();
            Adapter.CancelAndDismiss();
        };
    }
}
