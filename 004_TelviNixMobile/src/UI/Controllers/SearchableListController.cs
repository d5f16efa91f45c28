/*
 * Shows a modal searchable list whose searching and selection are handled by a
 * SearchableListComponentController. This controller only sets the title, the cancel action and
 * the hardware-scan routing, and it turns the component's results into a dismissal.
 * InitializeAsync creates the component, so it must run before Cancel or HardwareScanReceived is
 * used. A chosen item closes the view with that item. A valid unknown-item result closes it with
 * an UnknownSearchItem; an invalid one shows its error and leaves the list open.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using String = System.String;

namespace TelviNix.Mobile.UI.Controllers;

public class SearchableListController : BaseModalController<ISearchableListAdapter, SearchableListController>
{
    private readonly SearchOptions options;
    
    private SearchableListComponentController searchableListComponent;

    public SearchableListController(ISearchableListAdapter adapter, SearchOptions options) : base(adapter)
    {
        this.options = options;
    }
    
    public static void Create(ISearchableListAdapter adapter, SearchOptions options)
    {
        _ = new SearchableListController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        // Hardware scans that the adapter accepts are forwarded to the component through
        // HardwareScanReceived.
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();
        
        // Uses the search placeholder as the title, or the default search placeholder when none is
        // given.
        Adapter.ViewTitle = options.SearchPlaceholder.ValueOr(LocalizableStrings.PlaceholderSearch);
        Adapter.Cancel = Cancel;
        
        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        await searchableListComponent.Initialize(ItemSelected, UnknownItemSelected);
    }

    private void Cancel()
    {
        searchableListComponent.Cleanup();
        
        Adapter.CancelAndDismiss();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    private void ItemSelected(SearchItem item)
    {
        // A null selection is ignored and the list stays open.
        if (item is not null)
        {
            searchableListComponent.Cleanup();
            Adapter.DismissKeyboard();
            Adapter.SuccessAndDismiss(item);
        }
    }

    private async Task UnknownItemSelected(UnknownItemResult result)
    {
        if (result.IsValid)
        {
            // The item's MId becomes the text of the returned unknown item.
            Adapter.SuccessAndDismiss(new UnknownSearchItem {Text = result.Item.MId});
        }
        else
        {
            await Adapter.ShowErrorMessageAsync(result.ErrorMessage, LocalizableStrings.InvalidSelectionTitle);
        }
    }
}

/// <summary>
/// Carries the outcome of choosing an item that is not in the list. ErrorMessage is shown only when
/// IsValid is false.
/// </summary>
public class UnknownItemResult
{
    public bool IsValid { get; set; }
    public SearchItem Item { get; set; }
    public string ErrorMessage { get; set; }
}
