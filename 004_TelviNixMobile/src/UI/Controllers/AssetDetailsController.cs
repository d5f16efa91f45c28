/*
 * Opens a modal asset-details view. After base initialization it sets the title and wires Done,
 * then builds an asset-search component over the adapter's search view and runs one search with
 * the asset search parameter from the options. Done cancels and dismisses the modal.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AssetDetailsController : BaseModalController<IAssetDetailsAdapter, AssetDetailsController>
    {
        readonly AssetDetailsOptions options;

        AssetSearchComponentController componentController;

        public AssetDetailsController(IAssetDetailsAdapter adapter, AssetDetailsOptions options) : base(adapter)
        {
            this.options = options;
        }

        /// <summary>
        /// Builds a controller and drops the reference, so callers get no handle to the instance.
        /// </summary>
        public static void Create(IAssetDetailsAdapter adapter, AssetDetailsOptions options)
        {
            new AssetDetailsController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Adapter.ViewTitle = LocalizableStrings.ViewTitleAssetDetails;
            Adapter.Done = Done;

            // The component controller must be initialized before it searches. options is used
            // without a null check here, so callers must supply options.
            componentController = new AssetSearchComponentController(Adapter.AssetSearchComponent, Adapter);
            componentController.Initialize();
            await componentController.SearchForAsset(options.AssetSearchParam, false);
        }

        void Done()
        {
            Adapter.CancelAndDismiss();
        }
    }
}
