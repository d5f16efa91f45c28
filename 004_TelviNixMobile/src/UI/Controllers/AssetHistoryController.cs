/*
 * Loads and shows an asset's history in a modal. A progress indicator is shown while the history
 * is fetched by asset id. On an invalid response it either offers a retry when offline or shows
 * the error. On success it maps each item into a view model and warns when there is no history.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Responses;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AssetHistoryController : BaseModalController<IAssetHistoryAdapter, AssetHistoryController>
    {
        readonly AssetHistoryOptions options;
        readonly AssetsService assetService;

        public AssetHistoryController(IAssetHistoryAdapter adapter, AssetHistoryOptions options) : base(adapter)
        {
            assetService = IoC.Resolve<AssetsService>();
            this.options = options;
        }

        public static void Create(IAssetHistoryAdapter adapter, AssetHistoryOptions options)
        {
            new AssetHistoryController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            Adapter.Done = Done;
            await LoadInitialData();
        }

        async Task LoadInitialData()
        {
            // All loading, including any retry, runs inside this progress-indicator call. Each
            // failure path therefore dismisses the indicator itself before returning.
            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // With null options nothing is fetched, and Data and WarningMessage are left
                // unchanged.
                if (options != null)
                {
                    var response = await assetService.GetAssetHistory(options.AssetId);
                    if (response.IsInvalid)
                    {
                        // Being offline is handled apart from server errors, so the user can retry
                        // instead of only seeing a message.
                        if (IsOffline())
                        {
                            var confirm = await Adapter.ConfirmAsync(LocalizableStrings.NetworkErrorTitle, LocalizableStrings.NetworkOfflineRetry, LocalizableStrings.Retry, LocalizableStrings.Cancel);
                            Adapter.DismissProgressIndicator();

                            if (confirm)
                            {
                                // Retrying calls this method again, nested inside the current
                                // indicator callback. Each further retry adds another level of
                                // nesting, and there is no limit.
                                await LoadInitialData();
                            }
                            return; //nothing to do
                        }
                        else
                        {
                            // If the server gives no error text, the generic asset-search server
                            // error is shown instead.
                            await Adapter.ShowErrorMessageAsync(response.ErrorMsg ?? LocalizableStrings.AssetSearchServerError, LocalizableStrings.NetworkErrorTitle);
                            Adapter.DismissProgressIndicator();
                            return;
                        }
                    }
                    var data = response.Data;
                    // Null data becomes an empty list, so after a valid response Data is a list
                    // and never null.
                    Adapter.Data = (data ?? new List<AssetHistoryItem>()).Select(a => new AssetHistoryItemViewModel()
                    {
                        Action = a.Action,
                        ActionId = a.ActionId,
                        Date = a.Date,
                        Location = a.Location,
                        Origin = a.Origin,
                        Invoice = a.Invoice,
                        HolderStr = a.HolderStr
                    }).ToList();

                    // The warning appears for both null and empty history. For example, zero items
                    // gives an empty Data list plus the no-history warning.
                    if (data == null || data.None())
                    {
                        Adapter.WarningMessage = LocalizableStrings.NoHistoryWarningMessage;
                    }
                }
            });
        }        

        void Done()
        {
            Adapter.CancelAndDismiss();
        }
    }
}
