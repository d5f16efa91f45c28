/*
 * Shared base for the search controllers. Initialize wires up the data source, the filter input
 * and a debounced search task, and it must run before filter text changes or hardware scans
 * arrive. Each filter change is normalised and stored in filterToExecute, then run at once when
 * empty or scheduled otherwise. Search reads that field, so whichever run happens uses the latest
 * filter. Results go to HandleSearchResults, while subclasses only convert their item type,
 * scanned items and result lists into SearchItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public abstract class SearchController<TItem> : ISearchController where TItem : class
    {
        private ScannedItemSpecificationFactory specificationFactory;
        private string filterToExecute;

        /// <summary>
        /// Created in Initialize with Search as its work; GetItemsMatching is its only caller.
        /// </summary>
        private DebouncedTask<SearchResult> searchTask;

        protected abstract SearchItem ConvertToSearchItem(TItem item);
        public abstract SearchItem ConvertToSearchItem(ScannedItem scannedItem);
        public abstract List<SearchItem> ConvertToSearchItems(IEnumerable<object> results);
        public abstract string ScanViewTitle { get; }
        public abstract ScanItemType ScanItemType { get; }

        public virtual async Task Reinitialize(IAdapter adapter)
        {
            await Task.FromResult(true);
        }

        public SearchItem DefaultSelection { get; protected set; }

        public IEnumerable<TItem> DefaultItems { get; protected set; }

        public virtual bool HasLoadedData => true;

        public virtual bool UnknownItemValidate(string value) => throw new NotSupportedException();

        public virtual string InvalidUnknownItemMessage => throw new NotSupportedException();

        public Input<string> FilterTextInput { get; private set; }

        public ISuppressibleSearch SuppressibleSearch { private get; set; }
        public Action<string, SearchResult> HandleSearchResults { private get; set; }
        public Action BeforeSearch { private get; set; }

        public bool Disabled { private get; set; }

        protected ISearchDataSource<TItem> DataSource { get; set; }

        public async Task Initialize(IAdapter adapter)
        {
            // Resolved here rather than in a constructor. ConvertHardwareScanToSearchItem needs
            // it, so scans must wait for Initialize.
            specificationFactory = IoC.Resolve<ScannedItemSpecificationFactory>();

            // The data source's initial item, converted by the subclass, becomes DefaultSelection;
            // a null from the conversion leaves no selection.
            DefaultSelection = ConvertToSearchItem(await DataSource.Initialize(adapter));

            FilterTextInput = GetFilterTextInput();

            searchTask = new DebouncedTask<SearchResult>(1000, Search);
        }

        private Input<string> GetFilterTextInput()
        {
            return new Input<string>(null, OnFilterTextUpdate);
        }

        private async void OnFilterTextUpdate(string filter)
        {
            // SuppressibleSearch is read without a null check, so it must be set before any filter
            // update; the same holds for HandleSearchResults below.
            if (SuppressibleSearch.ShouldSuppressSearch || Disabled)
            {
                return;
            }

            // A non-empty filter shorter than the minimum leaves the current results untouched,
            // while an empty or null filter still runs and shows the default list.
            if (filter.HasValue() && filter.Length > 0 && filter.Length < SearchConstants.MinimumCharsToTriggerSearch)
            {
                return;
            }

            // For example, "  Ab " becomes "ab". The length check above runs on the untrimmed
            // text.
            var currentFilter = (filter.HasValue() ? filter.Trim().ToLower() : string.Empty);

            BeforeSearch?.Invoke();

            // Search throws OperationCanceledException once its cancellation source is cancelled.
            // Those exceptions are swallowed here, so a superseded filter hands no results on.
            try
            {
                var searchResults = await GetItemsMatching(currentFilter);
                HandleSearchResults.Invoke(currentFilter, searchResults);
            }
            catch (TaskCanceledException) { }
            catch (OperationCanceledException) { }
        }

        protected void ExecuteSearch()
        {
            OnFilterTextUpdate(FilterTextInput.Value);
        }

        private async Task<SearchResult> GetItemsMatching(string filter)
        {
            // Stored before the task runs, because Search takes no filter argument and reads this
            // field when it executes.
            filterToExecute = filter;
            searchTask.Cancel();
            if (filter.DoesNotHaveValue())
            {
                return searchTask.ExecuteImmediate();
            }
            else
            {
                return await searchTask.ScheduleExecution();
            }
        }

        private SearchResult Search(CancellationTokenSource localCancellationSource)
        {
            localCancellationSource?.Token.ThrowIfCancellationRequested();

            // With no filter, non-empty DefaultItems win. Otherwise the total count decides:
            // everything is listed when the count is between 1 and MaxItemsToDisplayFullList, a
            // count above that returns a suppressed result with the count but no items, and a
            // count of 0 returns an empty result.
            if (filterToExecute.DoesNotHaveValue())
            {
                if (DefaultItems != null && DefaultItems.Any())
                {
                    return new SearchResult
                    {
                        Count = DefaultItems.Count(),
                        Items = DefaultItems.Cast<object>().ToList()
                    };
                }

                var itemCount = DataSource.TotalItemsAvailable();

                // Checked again after counting, so a run cancelled meanwhile does not go on to
                // load the full list.
                localCancellationSource?.Token.ThrowIfCancellationRequested();

                if (itemCount > 0 && itemCount <= SearchConstants.MaxItemsToDisplayFullList)
                {
                    return new SearchResult
                    {
                        Count = itemCount,
                        Items = DataSource.GetDefaultItems().Cast<object>().ToList()
                    };
                }

                if (itemCount > SearchConstants.MaxItemsToDisplayFullList)
                {
                    return new SearchResult
                    {
                        Count = itemCount,
                        Suppressed = true,
                        Items = new List<object>()
                    };
                }

                return new SearchResult
                {
                    Count = 0,
                    Items = new List<object>()
                };
            }

            // ThrowIfCancellationRequested is passed to the data source as a callback it can call
            // during its search.
            var filterResults = DataSource.Search(filterToExecute, localCancellationSource.Token.ThrowIfCancellationRequested);

            return new SearchResult
            {
                Count = filterResults.Count,
                Items = filterResults.Cast<object>().ToList()
            };
        }

        /// <summary>
        /// The raw value must satisfy the specification chosen for these product types and this
        /// scan type, with the options applied first. Otherwise an InvalidSearchItem carries the
        /// specification's message, or the generic invalid-tag text when that message is null.
        /// </summary>
        public ISearchResult ConvertHardwareScanToSearchItem(string scannedValue, ScanItemType scanItemType, ScanItemsOptions options, ProductSearchTypes productSearchTypes)
        {
            var scannedItem = ScannedItem.FromHardwareScan(scannedValue);
            var specification = specificationFactory.SpecificationFor(productSearchTypes, scanItemType);
            specification.Options = options;
            if (!specification.IsSatisfiedBy(scannedItem))
            {
                return new InvalidSearchItem
                {
                    ErrorMessage = specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidTagErrorMessage
                };
            }

            return ConvertToSearchItem(scannedItem);
        }

        public virtual void Cleanup()
        {
        }

        public SearchItem GetSearchItemById(int id)
        {
            // Whatever GetById returns, null included, goes to the subclass conversion.
            return ConvertToSearchItem(DataSource.GetById(id));
        }

        public SearchItem GetSearchItemByMId(string mId)
        {
            return ConvertToSearchItem(DataSource.GetByMId(mId));
        }
    }
}
