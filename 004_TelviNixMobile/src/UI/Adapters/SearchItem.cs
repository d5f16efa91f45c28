/*
 * Models one row of search results. TId either identifies a found item or equals one of three
 * negative sentinel ids that mark the none, unknown and no-results rows. RawObject carries the
 * found object, which the product accessors unpack into a Product and a description.
 * UnknownSearchItem and InvalidSearchItem carry only free text or an error message.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public class SearchItem : ISearchResult
    {
        public static int NoneItemId = -90000;
        public static int UnknownItemId = -80000;
        public static int NoResultsItemId = -70000;
        public int TId { get; set; }
        public string? MId { get; set; }
        public string? DisplayText { get; set; }
        public List<string>? SecondaryText { get; set; }
        public bool IsUnknownItem => TId == UnknownItemId;
        public bool IsNoneItem => TId == NoneItemId;
        public bool IsNoResultsItem => TId == NoResultsItemId;

        public static SearchItem NoResultItem => new SearchItem
        {
            TId = NoResultsItemId,
            DisplayText = LocalizableStrings.NoSearchResultsMessage
        };

        public object? RawObject { get; set; }

        /// <summary>
        /// The tuple patterns are tested first, so a tuple also supplies the description. A
        /// ProductCode or HardGoodProductCode is wrapped in a new Product. Anything else, including
        /// null, yields null with an empty string.
        /// </summary>
        public (Product? Product, string ProductDescription) RawObjectAsProduct =>
            RawObject switch
            {
                ValueTuple<ProductCode, string> productCodeTuple => (new Product(productCodeTuple.Item1), productCodeTuple.Item2),
                ValueTuple<Product, string> productTuple => (productTuple.Item1, productTuple.Item2),
                ProductCode productCode => (new Product(productCode), string.Empty),
                HardGoodProductCode hardGoodProductCode => (new Product(hardGoodProductCode), string.Empty),
                Product product => (product, string.Empty),
                _ => ((Product? Product, string ProductDescription))(null, string.Empty)
            };

        /// <summary>
        /// Re-evaluates the switch on each read, so a code-based RawObject builds a fresh Product
        /// every time.
        /// </summary>
        public ProductCode? RawObjectAsProductCode => RawObjectAsProduct.Product?.ProductCode;
        public HardGoodProductCode? RawObjectAsHardGoodProductCode => RawObjectAsProduct.Product?.HardGoodProductCode;

        public SearchItemPriority Priority { get; set; } = SearchItemPriority.Normal;
    }

    public class UnknownSearchItem : ISearchResult
    {
        public string? Text { get; set; }
    }

    public class InvalidSearchItem : ISearchResult
    {
        public string? ErrorMessage { get; set; }
    }
}
