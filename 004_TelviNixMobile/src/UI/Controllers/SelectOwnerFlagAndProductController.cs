/*
 * Builds a reusable screen part made of an optional owner flag row and a product search list,
 * reporting selections through two callbacks supplied by the host. Initialize can build both parts
 * at once or each separately, so a host can set up the owner flag, show its text, and then supply
 * product search options before building the list. The host's barcode scans are passed on to the
 * product list.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Read by the component when it initializes; changing ProductSearchOptions takes effect only
    /// for a product list built afterwards.
    /// </summary>
    public class SelectOwnerFlagAndProductCodeOptions
    {
        public bool CollectOrderItemOwnerFlag { get; set; }
        public SearchOptions ProductSearchOptions { get; set; }
    }

    public class SelectOwnerFlagAndProductComponentController : BaseComponentController<ISelectOwnerFlagAndProductComponentAdapter, IAdapter>
    {
        private readonly SelectOwnerFlagAndProductCodeOptions options;
        private SearchableListComponentController productListComponent;
        private SearchableRowComponentController<OrderItemOwnerFlag> ownerFlagRow;

        private readonly Action<SearchItem> productSelected;
        private readonly Action<OrderItemOwnerFlag> ownerFlagSelected;

        public SelectOwnerFlagAndProductComponentController(ISelectOwnerFlagAndProductComponentAdapter adapter, IAdapter parentAdapter, SelectOwnerFlagAndProductCodeOptions options, Action<SearchItem> productSelected, Action<OrderItemOwnerFlag> ownerFlagSelected)
            : base(adapter, parentAdapter)
        {
            this.options = options;
            this.productSelected = productSelected;
            this.ownerFlagSelected = ownerFlagSelected;
        }

        public async Task Initialize(InitializationModes initializationMode = InitializationModes.InitAll)
        {
            // With CollectOrderItemOwnerFlag false the row is hidden and never created.
            if (initializationMode == InitializationModes.InitOwnerFlagComponent || initializationMode == InitializationModes.InitAll)
            {
                if (!options.CollectOrderItemOwnerFlag)
                {
                    Adapter.HideOwnerFlag();
                }
                else
                {
                    ownerFlagRow = new SearchableRowComponentController<OrderItemOwnerFlag>(Adapter.OwnerFlagRow, ParentAdapter, SearchOptions.OwnerFlags, new SearchableRowConfig<OrderItemOwnerFlag>
                    {
                        SelectedAction = (ownerFlag, keyedIn) => ownerFlagSelected.Invoke(ownerFlag)
                    });

                    ownerFlagRow.Initialize();
                }
            }

            if (initializationMode == InitializationModes.InitProductCodeComponent || initializationMode == InitializationModes.InitAll)
            {
                // Search options are read now, so each product-mode call builds a new list from
                // the current options.
                productListComponent = new SearchableListComponentController(Adapter.ProductSearch, ParentAdapter, options.ProductSearchOptions);
                await productListComponent.Initialize(productSelected, null, null);
            }
        }

        // this allows the owner flag string to be set after this controller is initialized.  multiple calls can result.
        public string OwnerFlagDisplayText
        {
            // Writes to the row made during owner-flag initialization, so it needs
            // CollectOrderItemOwnerFlag true and that step done first.
            set => ownerFlagRow.DisplayText = value;
        }

        /// <summary>
        /// Needs the product part initialized, since the list is created there.
        /// </summary>
        public async Task HardwareScanReceived(string value, TagType tagType)
        {
            await productListComponent.HardwareScanReceived(value, tagType);
        }
    }
}
