/*
 * Runs a modal picker in which the user chooses one TItem from a searchable list and, when
 * measurement options are given, also enters a measurement. InitializeAsync wires the adapter's
 * Done and Cancel callbacks and builds the optional measurement component and the list component.
 * Each component gets a callback, SetMeasurement or ItemSelected, that stores its value in a field
 * and reruns Validate. Validate alone decides whether Done is enabled. Done returns both stored
 * values as a SelectItemResult, while Cancel dismisses with no result.
 */
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers;

public class SelectItemController<TItem> : BaseModalController<ISelectItemAdapter, SelectItemController<TItem>>
    where TItem : class, ISelectableItem
{
    private readonly SearchOptions options;

    private SearchableListComponentController searchableListComponent;

    private TItem selectedItem;
    private Measurement selectedMeasurement;

    private CollectMeasurementComponentController collectMeasurementComponent;

    public SelectItemController(ISelectItemAdapter adapter, SearchOptions options) : base(adapter)
    {
        this.options = options;
    }

    /// <summary>
    /// Hides the base Create and builds the controller by reflection from the adapter and options;
    /// the new instance is not returned to the caller.
    /// </summary>
    public new static void Create(ISelectItemAdapter adapter, SearchOptions options)
    {
        Activator.CreateInstance(typeof(SelectItemController<TItem>), adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.MustSelectItem = options.Required;

        await base.InitializeAsync();

        // With no label in the options, the localized default title is used.
        Adapter.ViewTitle = options.Label ?? LocalizableStrings.ViewTitleSelectItem;

        Adapter.Done = Done;
        Adapter.Cancel = Cancel;

        Adapter.DataRows = options.Data;

        if (options.MeasurementOptions != null)
        {
            // Measurement changes come back through SetMeasurement, so each new value is stored
            // and Done is rechecked.
            collectMeasurementComponent = new CollectMeasurementComponentController(
                Adapter.CollectMeasurementComponent, Adapter,
                options.MeasurementOptions,
                null)
            {
                MeasurementChanged = SetMeasurement
            };
            Adapter.CollectMeasurement = true;
            Adapter.MeasurementLabel = options.MeasurementOptions.Label;
        }
        else
        {
            Adapter.CollectMeasurement = false;
        }

        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        // Passes the preselected item's ItemId, or null when the options carry no selected item.
        await searchableListComponent.Initialize(ItemSelected, selectedItemId: options.SelectedItem?.ItemId);

        // Sets Done's initial enabled state from whatever has been stored by this point.
        Validate();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    private void SetMeasurement(Measurement measurement)
    {
        selectedMeasurement = measurement;
        Validate();
    }

    private void ItemSelected(SearchItem searchItem)
    {
        // TItem decides which raw view of the search item is cast: ProductCode and Product have
        // their own accessors, and any other type uses RawObject. A null searchItem yields a null
        // selection, which disables Done.
        selectedItem = typeof(TItem) switch
        {
            not null when typeof(TItem) == typeof(ProductCode) => searchItem?.RawObjectAsProductCode.CastAs<TItem>(),
            not null when typeof(TItem) == typeof(Product) => searchItem?.RawObjectAsProduct.CastAs<TItem>(),
            _ => searchItem?.RawObject.CastAs<TItem>(),
        };
        Validate();
    }

    private void Validate()
    {
        var searchSelectionValid = selectedItem != null;
        // When no measurement is requested this check always passes, so an item pick alone can
        // enable Done.
        var measurementValid = options.MeasurementOptions == null ||
                               selectedMeasurement != null;

        Adapter.EnableDone = searchSelectionValid && measurementValid;
    }

    private void Cancel()
    {
        Adapter.CancelAndDismiss();
    }

    private void Done()
    {
        // With no item stored, Done does nothing and the modal is not dismissed.
        if (selectedItem != null)
        {
            Adapter.SuccessAndDismiss(new SelectItemResult<TItem>
            {
                Item = selectedItem,
                Measurement = selectedMeasurement
            });
        }
    }
}
