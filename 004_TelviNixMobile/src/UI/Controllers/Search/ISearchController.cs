/*
 * Contract for search controllers behind searchable components. A controller is initialized or
 * reinitialized with an adapter, reports whether its data has loaded, and turns ids, raw results
 * and scans into SearchItems. The owner hooks in through BeforeSearch and HandleSearchResults, and
 * can suppress searches through a shared ISuppressibleSearch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public interface ISearchController
    {
        bool UnknownItemValidate(string value);
        
        SearchItem GetSearchItemById(int id);
        
        SearchItem GetSearchItemByMId(string mId);
        
        List<SearchItem> ConvertToSearchItems(IEnumerable<object> results);
        
        string InvalidUnknownItemMessage { get; }
        
        string ScanViewTitle { get; }
        
        ScanItemType ScanItemType { get;}
        
        
        Input<string> FilterTextInput { get; }

        /// <summary>
        /// Set-only here: the owner hands over an object whose ShouldSuppressSearch flag either
        /// side can read or change.
        /// </summary>
        ISuppressibleSearch SuppressibleSearch { set; }

        Action BeforeSearch { set;  }
        
        Action<string, SearchResult>  HandleSearchResults { set; }
        

        Task Initialize(IAdapter adapter);

        Task Reinitialize(IAdapter adapter);

        SearchItem DefaultSelection { get; }
        
        bool HasLoadedData { get; }
        
        SearchItem ConvertToSearchItem(ScannedItem scannedItem);

        /// <summary>
        /// Unlike ConvertToSearchItem, this takes the raw scanned text plus scan type, scan options
        /// and product search flags, and returns an ISearchResult.
        /// </summary>
        ISearchResult ConvertHardwareScanToSearchItem(string scannedValue, ScanItemType scanItemType, ScanItemsOptions searchOptions, ProductSearchTypes productSearchTypes);

        void Cleanup();
    }

    public interface ISuppressibleSearch
    {
        bool ShouldSuppressSearch { get; set; }
    }
}
