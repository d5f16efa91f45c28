/*
 * Edits the three DataWedge intent preferences in a modal. Each field starts from the stored
 * preference, and nothing is persisted until Done saves all three and closes the modal.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DataWedgeSettingsController : BaseModalController<IDataWedgeSettingsAdapter, DataWedgeSettingsController>
    {
        private readonly IPreferencesManager preferencesManager;

        private Input<string> intentNameInput;
        private Input<string> intentCategoryInput;
        private Input<string> intentDataKeyInput;

        public DataWedgeSettingsController(IDataWedgeSettingsAdapter adapter)
            : base(adapter)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        protected override async System.Threading.Tasks.Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleDataWedgeSettings;

            // Each Input holds its own copy of the preference, so edits stay in the controller
            // until DoneAsync writes them.
            intentNameInput = new Input<string>(preferencesManager.DataWedgeIntentName);
            Adapter.IntentNameInput = intentNameInput;

            intentCategoryInput = new Input<string>(preferencesManager.DataWedgeIntentCategory);
            Adapter.IntentCategoryInput = intentCategoryInput;

            intentDataKeyInput = new Input<string>(preferencesManager.DateWedgeIntentDataKey);
            Adapter.IntentDataKeyInput = intentDataKeyInput;

            Adapter.DoneAsync = DoneAsync;
        }

        private async Task DoneAsync()
        {
            // The three saves are awaited one after another, in name, category, data key order,
            // before the modal closes. The modal closes through CancelAndDismiss, so no result is
            // passed back.
            await preferencesManager.SetDataWedgeIntentNameAsync(intentNameInput.Value);
            await preferencesManager.SetDataWedgeIntentCategoryAsync(intentCategoryInput.Value);
            await preferencesManager.SetDateWedgeIntentDataKeyAsync(intentDataKeyInput.Value);

            Adapter.CancelAndDismiss();
        }
    }
}
