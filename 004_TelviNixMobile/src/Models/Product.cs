using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// One orderable product: exactly one of ProductCode, HardGoodProductCode and
    /// ServiceProductCode is set, by the constructor used.
    /// </summary>
    public class Product : ISelectableItem
    {
        public Product()
        {
        }

        public Product(ProductCode productCode)
        {
            ProductCode = productCode;
        }

        public Product(HardGoodProductCode hardGoodProductCode)
        {
            HardGoodProductCode = hardGoodProductCode;
        }

        public Product(ServiceProductCode serviceProductCode)
        {
            ServiceProductCode = serviceProductCode;
        }

        public ProductCode ProductCode { get; set; }
        public HardGoodProductCode HardGoodProductCode { get; set; }
        public ServiceProductCode ServiceProductCode { get; set; }

        public int? ItemId => ProductCode?.Id ?? HardGoodProductCode?.Id ?? ServiceProductCode?.Id;

        public string DisplayName => ProductCode?.Name ?? HardGoodProductCode?.Name ?? ServiceProductCode?.Name;

        public string Description => ProductCode?.Description ?? HardGoodProductCode?.Description ?? ServiceProductCode?.Description;

        /// <summary>
        /// Text besides the name that a search matches on: the description.
        /// </summary>
        public IEnumerable<string> SecondarySearchTerms => new[] { Description }.Where(t => t.HasValue());

        /// <summary>
        /// A product is valid when it names a stored product code of one of the three kinds.
        /// </summary>
        public bool IsValid => ItemId > 0;

        public string ItemDisplayName => DisplayName;

        public string ItemDescription => Description;
    }
}
