using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// What a searchable row does with the item the user picks; keyedIn tells a typed-in value
    /// that is not in the list.
    /// </summary>
    public class SearchableRowConfig<T>
    {
        public Action<T, bool> SelectedAction { get; set; }
        public Func<T, bool, Task> SelectedActionAsync { get; set; }
    }

    /// <summary>
    /// A row that shows the current choice and opens the searchable list when tapped. The picked
    /// item is shown in the row and handed to the config's callbacks.
    /// </summary>
    public class SearchableRowComponentController<T> : BaseComponentController<ISearchableRowComponentAdapter, IAdapter>
    {
        private readonly SearchableRowConfig<T> config;
        private readonly INavigationProvider navigationProvider;
        private SearchOptions searchOptions;
        private bool disabled;

        public SearchableRowComponentController(ISearchableRowComponentAdapter sharedAdapter, IAdapter parentAdapter, SearchOptions options, SearchableRowConfig<T> rowConfig)
            : base(sharedAdapter, parentAdapter)
        {
            searchOptions = options;
            config = rowConfig ?? new SearchableRowConfig<T>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        public void Initialize()
        {
            Adapter.Label = searchOptions.Label;
            Adapter.ShowLabel = searchOptions.Label.HasValue();
            Adapter.ShowRequiredIndicator = searchOptions.Required;
            Adapter.Disabled = disabled;
            Adapter.RowClicked = RowClicked;
        }

        /// <summary>
        /// Replaces the options the list is opened with, e.g. when they depend on another choice.
        /// </summary>
        public void SetOptions(SearchOptions options)
        {
            searchOptions = options;
        }

        public string DisplayText
        {
            set => Adapter.SelectedText = value;
        }

        public List<string> SecondaryText
        {
            set => Adapter.SecondaryText = value;
        }

        public bool Disabled
        {
            set
            {
                disabled = value;
                Adapter.Disabled = value;
            }
        }

        public bool ShowRequiredIndicator
        {
            set => Adapter.ShowRequiredIndicator = value;
        }

        private async Task RowClicked()
        {
            if (disabled)
            {
                return;
            }

            var result = await navigationProvider.ShowModalAsync<ISearchResult>(ParentAdapter, MobileViews.SearchableList, searchOptions);

            switch (result)
            {
                case UnknownSearchItem unknownItem:
                    DisplayText = unknownItem.Text;
                    await OnSelected(KeyedInItem(unknownItem.Text), true);
                    break;
                case SearchItem { IsNoneItem: true }:
                    DisplayText = searchOptions.NoneItemText;
                    await OnSelected(default, false);
                    break;
                case SearchItem searchItem:
                    DisplayText = searchItem.DisplayText;
                    await OnSelected(ItemOf(searchItem), searchItem.IsUnknownItem);
                    break;
            }
            // Closing the list without a choice leaves the row as it was.
        }

        private async Task OnSelected(T item, bool keyedIn)
        {
            config.SelectedAction?.Invoke(item, keyedIn);

            if (config.SelectedActionAsync != null)
            {
                await config.SelectedActionAsync(item, keyedIn);
            }
        }

        /// <summary>
        /// Product searches hold a product or a (product, description) pair, so product codes are
        /// read through the search item's accessors.
        /// </summary>
        private static T ItemOf(SearchItem searchItem)
        {
            object item = typeof(T) == typeof(ProductCode) ? searchItem.RawObjectAsProductCode
                : typeof(T) == typeof(Product) ? searchItem.RawObjectAsProduct.Product
                : searchItem.RawObject;

            return item is T value ? value : default;
        }

        /// <summary>
        /// Builds the typed-in value the way the searches build their unknown entries.
        /// </summary>
        private static T KeyedInItem(string text)
        {
            object item = typeof(T) switch
            {
                var t when t == typeof(string) => text,
                var t when t == typeof(Holder) => new Holder { TId = SearchItem.UnknownItemId, MId = text },
                var t when t == typeof(OrderTrip) => new OrderTrip { TripNumber = text, IsAdHocTrip = true },
                var t when t == typeof(CommonCarrier) => new CommonCarrier { Id = SearchItem.UnknownItemId, CarrierName = text },
                _ => null
            };

            return item is T value ? value : default;
        }
    }
}
