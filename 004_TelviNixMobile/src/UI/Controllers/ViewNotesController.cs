using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Shows notes (an asset's) under the options' title and header; Done closes them.
/// </summary>
public class ViewNotesController : BaseModalController<IViewNotesAdapter, ViewNotesController>
{
    private readonly ViewNotesOptions options;

    public ViewNotesController(IViewNotesAdapter adapter, ViewNotesOptions options) : base(adapter)
    {
        this.options = options;
    }

    public static void Create(IViewNotesAdapter adapter, ViewNotesOptions options) => _ = new ViewNotesController(adapter, options);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = options.ViewTitle;
        Adapter.Header = options.Header;
        Adapter.Notes = options.Notes;
        Adapter.Done = Adapter.CancelAndDismiss;
    }
}
