/*
 * Gathers the key field values and the serial number for a manually entered asset, then turns the
 * asset they select into the workflow result. A shared key-fields component does the editing and
 * reads and writes through callbacks into this controller. Those values live in the facade, which
 * is the state that validation and the result both read. InitializeAsync must run before
 * RefreshAsync, because the component is created only at initialization. Moving on is allowed only
 * after the facade validates and loads possible matches, and GetResult then reads the facade's
 * selected asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ManualAssetEntryEnterKeyFieldsController : BaseSecondaryWorkflowController<IManualAssetEntryEnterKeyFieldsAdapter, ManualAssetEntryEnterKeyFieldsController>
    {
        private readonly DeviceConfig deviceConfig;
        /// <summary>
        /// Holds the KeyFields dictionary, the current serial number and the selected asset, shared
        /// by the component callbacks, ValidateNextAsync and GetResult.
        /// </summary>
        private readonly SecondaryWorkflowKeyFieldFacade keyFieldFacade;
        /// <summary>
        /// Stays null until InitializeAsync runs, so RefreshAsync depends on initialization having
        /// happened first.
        /// </summary>
        private EnterKeyFieldsComponentController enterKeyFieldsComponent;

        public ManualAssetEntryEnterKeyFieldsController(IManualAssetEntryEnterKeyFieldsAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            keyFieldFacade = new SecondaryWorkflowKeyFieldFacade(Adapter);
        }

        #region BaseController implementation

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ViewTitle = LocalizableStrings.ViewTitleManualAssetEntryEnterKeyFields;
            // The field IDs come from the device configuration's AddNewKeyFields, parsed into
            // integers. The setter callback drops its third argument before storing the value.
            enterKeyFieldsComponent = new EnterKeyFieldsComponentController(Adapter.EnterKeyFieldsComponent, Adapter, new EnterKeyFieldOptions
            {
                CanContinue = b => Adapter.CanContinue = b,
                GetKeyFieldValue = GetKeyFieldValue,
                KeyFieldIds = deviceConfig.AddNewKeyFields.ToIntegerList().ToList(),
                SetKeyFieldValue = (cait, value, _) => SetKeyFieldValue(cait, value),
                GetSerialNumber = () => keyFieldFacade.CurrentSerialNumber,
                SetSerialNumber = UpdateSerial
            });
            enterKeyFieldsComponent.Initialize();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            enterKeyFieldsComponent.Refresh();
        }

        #endregion

        #region Overrides of BaseSecondaryWorkflowController<IManualAssetEntryEnterKeyFieldsAdapter,ManualAssetEntryEnterKeyFieldsController>

        protected override async Task<bool> ValidateNextAsync()
        {
            // Returning false keeps the user on this screen; a true result means SelectedAsset is
            // ready for GetResult.
            return await keyFieldFacade.ValidateAndLoadPossibleAssetMatches();
        }

        protected override object GetResult()
        {
            // The result is always a one-item list that wraps the facade's selected asset with
            // ServerFlag.None.
            var asset = AssetEntry.FromAssetSearchResult(keyFieldFacade.SelectedAsset, false);
            return new List<ItemEntryResult>() {new ItemEntryResult(asset, ServerFlag.None)};
        }

        #endregion

        #region Private Methods

        private string GetKeyFieldValue(int customAssetInfoTypeId)
        {
            // An ID that has not been entered yet gives null instead of throwing a key-not-found
            // exception.
            return keyFieldFacade.KeyFields.ContainsKey(customAssetInfoTypeId) ? keyFieldFacade.KeyFields[customAssetInfoTypeId] : null;
        }

        private void SetKeyFieldValue(int customAssetInfoTypeId, string value)
        {
            // Adds or overwrites the value. For example, ID 7 set to "A" and then to "B" leaves
            // one entry holding "B", so repeated edits never raise a duplicate-key error.
            if (keyFieldFacade.KeyFields.ContainsKey(customAssetInfoTypeId))
            {
                keyFieldFacade.KeyFields[customAssetInfoTypeId] = value;
            }
            else
            {
                keyFieldFacade.KeyFields.Add(customAssetInfoTypeId, value);
            }
        }

        private void UpdateSerial(string updatedSerial)
        {
            // The serial is scrubbed before it is stored, so GetSerialNumber gives back the
            // scrubbed form and not the raw typed text.
            keyFieldFacade.CurrentSerialNumber = updatedSerial.ScrubAsSerialNumber();
        }

        #endregion
    }
}
