/*
 * Shows the enter-items prompt only while nothing has been entered. It sets the prompt during
 * initialization and again after each refresh, and clears it to null once any item exists.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class EnterAssetsController : BaseEnterAssetsController<IEnterAssetsAdapter, IEnterAssetsAction, EnterAssetsController>
    {
        public EnterAssetsController(IEnterAssetsAdapter adapter) : base(adapter) { }

        protected override async Task InitializeAsync()
        {
            UpdatePrompt();
            await base.InitializeAsync();
        }

        protected override void Refresh()
        {
            base.Refresh();
            // Runs after base.Refresh so the prompt matches the entries that the refresh left.
            UpdatePrompt();
        }

        private void UpdatePrompt()
        {
            Adapter.Prompt = Action.AllEnteredItems.None()
                ? Action.EnterAssetsOptions.EnterItemsPrompt
                : null;
        }
    }
}
