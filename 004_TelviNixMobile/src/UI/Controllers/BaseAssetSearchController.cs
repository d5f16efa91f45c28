/*
 * Serves as a base for asset-search controllers. Each refresh first runs the base refresh, then
 * registers a handler on the shared message queue. That handler dismisses the adapter's modal when
 * a CancelScanShouldCloseParentMessage arrives. Subclasses supply how assets are gathered for a
 * given input view and entry options.
 */
using TelviNix.Mobile.Infrastructure.Exceptions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using CommunityToolkit.Maui.Views;
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
namespace TelviNix.Mobile.UI.Controllers
{
    public abstract class BaseAssetSearchController<TActionAdapter, TAction, TComponentController, T> 
        : BaseActionController<TActionAdapter, TAction, T>, IActionController
        where TActionAdapter : class, IActionAdapter
        where TAction : class, IAction
        where T : BaseActionController<TActionAdapter, TAction, T>
    {
        public BaseAssetSearchController(TActionAdapter adapter) : base(adapter)
        {
        }

        protected async override Task RefreshAsync()
        {
            await base.RefreshAsync();

            // The handler is registered on every refresh, after the base refresh completes, and it
            // ignores the message's contents.
            IoC.Resolve<MessageQueue>().Consume<CancelScanShouldCloseParentMessage>(m =>
            {
                this.Adapter.DismissModal();
            });
        }


        public abstract Task GetAssetsUsing(MobileViews inputView, AssetsEntryOptions scanAssetsOptions); 
    }
}
