/*
 * Drives a searchable list component. Initialize builds a search controller through
 * SearchControllerFactory and wires the adapter's selection and scan callbacks. It then fills the
 * list from a preselected id or MId, from a "none" placeholder item, or from default results
 * reached by setting an empty filter. Camera scans and hardware scans both go through
 * PerformSearchFromScan. That method writes the filter text inside a SearchSuppression scope,
 * shows only the matched item, and then runs the same ItemSelected path as a tap. The disabled
 * flag blocks scans and default-result resets, and initialized keeps Reinitialize from doing
 * anything until Initialize has finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers
{
	public class SearchableListComponentController : BaseComponentController<ISearchableListComponentAdapter, IAdapter>, ISuppressibleSearch
	{
		private readonly SearchOptions searchOptions;
		private readonly INavigationProvider navigationProvider;
		private ISearchController searchController;
		private Action<SearchItem> itemSelected;
		private Func<UnknownItemResult, Task> unknownItemSelected;
		private bool initialized;
		private bool disabled;

		public SearchableListComponentController(ISearchableListComponentAdapter adapter, IAdapter parentAdapter, SearchOptions options) : base(adapter, parentAdapter)
		{
			searchOptions = options;
			navigationProvider = IoC.Resolve<INavigationProvider>();
		}

		/// <summary>
		/// The callbacks are stored before CreateSearchController runs, because the factory
		/// receives itemSelected as it is at that moment.
		/// </summary>
		public async Task Initialize(Action<SearchItem> onItemSelected, Func<UnknownItemResult, Task> onUnknownItemSelected = null, int? selectedItemId = null, string selectedItemMId = null)
		{
			itemSelected = onItemSelected;
			unknownItemSelected = onUnknownItemSelected;

			if (searchOptions.HideSearch)
			{
				Adapter.ShowSearch = false;
			}
			else
			{
				Adapter.PlaceholderText = searchOptions.SearchPlaceholder ?? LocalizableStrings.PlaceholderSearch;
			}

			Adapter.ItemSelected = ItemSelected;

			await CreateSearchController(searchOptions, Adapter);

			if (searchOptions.ShowSearch)
			{
				if (searchOptions.MaxLength > 0)
				{
					Adapter.MaxLength = searchOptions.MaxLength;
				}
				Adapter.FilterText = searchController.FilterTextInput;
			}

			SetInitialResults(selectedItemId, selectedItemMId);

			// Set last, so a Reinitialize call made while this method is still awaiting does
			// nothing.
			initialized = true;
		}

		public async Task Reinitialize(int? selectedItemId = null, string selectedItemMId = null, bool clearFilter = false)
		{
			if (!initialized || searchController == null)
			{
				return;
			}

			await searchController.Reinitialize(ParentAdapter);

			if (clearFilter)
			{
				searchController.FilterTextInput.Value = null;
			}

			SetInitialResults(selectedItemId, selectedItemMId);
		}

		/// <summary>
		/// An id takes precedence over an MId: with id 5 and MId "A", only id 5 is looked up. A
		/// found item is shown alone and selected when OnlyShowSelectedItem is set; otherwise the
		/// default results are shown with the item selected. Either way the owner is notified
		/// through itemSelected. While disabled, any preselection is ignored.
		/// </summary>
		private void SetInitialResults(int? selectedItemId, string selectedItemMId)
		{
			if (!disabled && (selectedItemId.HasValue || selectedItemMId.HasValue()))
			{
				var searchItem = selectedItemId.HasValue
					? searchController.GetSearchItemById(selectedItemId.Value)
					: searchController.GetSearchItemByMId(selectedItemMId);

				if (searchItem != null)
				{
					if (searchOptions.OnlyShowSelectedItem)
					{
						SetItems(searchItem, true);
					}
					else
					{
						ShowDefaultResults();
						Adapter.SelectedItem = searchItem;
					}
					Adapter.ShowItems = true;
					itemSelected(searchItem);
				}
				else
				{
					ShowDefaultResults();
				}
			}
			else if (searchOptions.NoneItemText.HasValue())
			{
				// The placeholder uses SearchItem.NoneItemId and is shown without being selected.
				var searchItem = new SearchItem
				{
					TId = SearchItem.NoneItemId,
					DisplayText = searchOptions.NoneItemText
				};
				SetItems(searchItem);
				Adapter.ShowItems = true;
				ShowDefaultResults();
			}
			else
			{
				ShowDefaultResults();
			}
		}

		private void ShowDefaultResults()
		{
			if (disabled)
			{
				return;
			}
			// An empty string, not null, is used here to request default results.
			searchController.FilterTextInput.Value = "";
		}

		public bool Disabled
		{
			set
			{
				disabled = value;
				Adapter.Disabled = value;
			}
		}

		public bool ShouldSuppressSearch { get; set; }

		/// <summary>
		/// Stays false until Initialize has created the search controller.
		/// </summary>
		public bool HasLoadedData => searchController?.HasLoadedData ?? false;

		private async Task ScanItem()
		{
			if (disabled)
			{
				return;
			}

			var items = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, GetScanOptions());
			// Only the first scanned item is used; if nothing was scanned, the list is left
			// unchanged.
			if (items.HasItems())
			{
				var searchItem = searchController.ConvertToSearchItem(items[0]);
				await PerformSearchFromScan(searchItem);
			}
		}

		private ScanItemsOptions GetScanOptions()
		{
			return new ScanItemsOptions
			{
				Title = searchController.ScanViewTitle,
				ItemType = searchController.ScanItemType,
				EmptyProductCodeIdFilter = searchOptions.EmptyProductCodeIdFilter,
				AllowableValues = searchOptions.AllowableScanValues
			};
		}

		public async Task HardwareScanReceived(string value, TagType tagType)
		{
			// Scans are ignored while disabled or before Initialize has created the search
			// controller.
			if (disabled || searchController == null || ParentAdapter == null)
			{
				return;
			}

			if (searchController.ScanItemType == ScanItemType.None)
			{
				ParentAdapter.ShowToast(LocalizableStrings.HardwareScanningNotSupported);
				return;
			}

			var searchItem = searchController.ConvertHardwareScanToSearchItem(value, searchController.ScanItemType, GetScanOptions(), searchOptions.ProductSearchTypes);
			// A scan that cannot be converted gives negative feedback without a toast; an
			// InvalidSearchItem also shows its own message, or the default invalid-tag text.
			if (searchItem == null)
			{
				NotifyUser(false);
				return;
			}

			if (searchItem is InvalidSearchItem)
			{
				var errorMessage = searchItem.CastAs<InvalidSearchItem>().ErrorMessage;
				ParentAdapter.ShowToast(errorMessage ?? LocalizableStrings.InvalidTagErrorMessage);
				NotifyUser(false);
				return;
			}

			NotifyUser(true);
			await PerformSearchFromScan(searchItem.CastAs<SearchItem>());
		}

		private async Task PerformSearchFromScan(SearchItem searchItem)
		{
			if (searchItem != null)
			{
				using (new SearchSuppression(this))
				{
					// The filter shows the MId when there is one, otherwise the display text.
					searchController.FilterTextInput.Value = searchItem.MId ?? searchItem.DisplayText;
					try
					{
						// The scanned item is kept when the lookup returns null, or when the
						// search controller throws NotSupportedException for MId lookup.
						searchItem = searchController.GetSearchItemByMId(searchItem.MId) ?? searchItem;
					}
					catch (NotSupportedException)
					{
					}
					SetItems(searchItem, true);
					Adapter.ShowItems = true;
				}
				// Runs after the suppression scope has ended, so selection follows the normal
				// path.
				await ItemSelected(searchItem);
			}
		}

		private async Task CreateSearchController(SearchOptions options, ISearchableListComponentAdapter adapter)
		{
			var factory = new SearchControllerFactory();
			searchController = await factory.Create(options, adapter, ParentAdapter, itemSelected);
			searchController.SuppressibleSearch = this;

			// With no scannable item type, the scan button is disabled and ScanItem is never
			// hooked up.
			if (searchController.ScanItemType == ScanItemType.None)
			{
				Adapter.DisableScan = true;
			}
			else
			{
				Adapter.ScanItem = ScanItem;
			}
		}

		/// <summary>
		/// A no-results item clears the selection without notifying the owner. An unknown item is
		/// validated by its MId, and the optional callback gets the result whether it is valid or
		/// not. An invalid item is deselected and not passed on. A null item still reaches
		/// itemSelected.
		/// </summary>
		private async Task ItemSelected(SearchItem item)
		{
			if (item != null)
			{
				if (item.IsNoResultsItem)
				{
					Adapter.SelectedItem = null;
					return;
				}

				if (item.IsUnknownItem)
				{
					var isValid = searchController.UnknownItemValidate(item.MId);
					if (unknownItemSelected !=  null)
					{
						await unknownItemSelected(new UnknownItemResult{IsValid = isValid, Item = item, ErrorMessage = searchController.InvalidUnknownItemMessage});
					}
					if(!isValid)
					{
						Adapter.DeselectItems();
						return;
					}
				}
			}
			itemSelected(item);
		}

		private void SetItems(SearchItem item, bool selectItem = false)
		{
			// The list is replaced by this single item, and the selection is cleared before it is
			// optionally set again.
			Adapter.Items = new List<SearchItem> { item };
			Adapter.SelectedItem = null;
			if (selectItem)
			{
				Adapter.SelectedItem = item;
			}
		}

		public void Cleanup()
		{
			searchController.Cleanup();
		}
	}
}
