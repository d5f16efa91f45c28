/*
 * Lets an analyze-action controller finish the current step and carry it into another. After
 * validation passes, it marks the action for immediate sync and stores its action id, lot number
 * and chosen analysis method in shared app data under a fixed key. Only then does it await the
 * next step.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Views;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Infrastructure;
using Microsoft.Maui.Devices;
using TelviNix.Mobile.Infrastructure.Exceptions;
namespace TelviNix.Mobile.UI.Controllers
{
    public class BaseAnalyzeController<TActionAdapter, TAction, TController> : BaseActionController<TActionAdapter, TAction, TController>
        where TActionAdapter : class, IActionAdapter
        where TAction : AnalyzeAction
        where TController : BaseActionController<TActionAdapter, TAction, TController>
    {
        private readonly AppData appData;
        public BaseAnalyzeController(TActionAdapter adapter) : base(adapter)
        {
            this.appData = IoC.Resolve<AppData>();
        }
        protected async Task SaveAddMore()
        {
            // When validation fails, nothing is flagged or stored and the flow does not advance.
            if (!ValidateNext())
                return;

            SetDataForActionTransfer();

            await Next();
        }
        private void SetDataForActionTransfer()
        {
            Action.PreferImmediateSync = true;
            var transferActionRequest = new TransferActionRequest
            {
                ActionId = Action.ActionId,
                LotNumber = Action.LotNumber,
                SelectedAnalysisMethod = Action.SelectedAnalysisMethod
            };
            // This is written before Next is awaited, so the request is already in app data
            // whatever Next leads to.
            appData.Set("transferActionRequest", transferActionRequest);
        }
    }
}
