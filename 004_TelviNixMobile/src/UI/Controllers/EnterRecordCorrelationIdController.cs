/*
 * Drives a step where the user picks one record correlation of a configured type from an online
 * searchable list, or by hardware barcode scan. Initialization reads the type, builds the list
 * with any stored choice preselected, and validates. Each selection, refresh or network change
 * re-runs Validate to decide whether the user may continue. Before moving on, a changed choice
 * clears the old correlation's form values, fetches custom info when online, and stores the new
 * correlation on the action.
 */
using ServiceStack;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	public class EnterRecordCorrelationIdController : BaseActionController<IOnlineSearchableListAdapter, IAction, EnterRecordCorrelationIdController>
	{
		private readonly RecordsService recordsService;

		private SearchableListComponentController searchableListComponent;

		private RecordCorrelationType recordCorrelationType;

		private Mobile.Models.RecordCorrelation selectedRecordCorrelation;

		public EnterRecordCorrelationIdController(IOnlineSearchableListAdapter adapter) : base(adapter)
		{
			recordsService = IoC.Resolve<RecordsService>();
		}

		protected override async Task InitializeAsync()
		{
			Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

			await base.InitializeAsync();

			// The option string becomes the enum that drives the search options, the messages and
			// which stored correlation is looked up.
			var recordCorrelationFilter = Action.GetOption<string>("RecordCorrelationIdFilter");
			recordCorrelationType = recordCorrelationFilter.ToEnum<RecordCorrelationType>();

			// Creating new correlations is allowed only when the action is a GenericAction whose
			// config enables it; otherwise false.
			var canCreateNew = (Action as GenericAction)?.GenericConfig?.CanCreateRecordCorrelations ?? false;
			var searchOptions = SearchOptions.RecordCorrelationId(recordCorrelationType, canCreateNew);
			searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, searchOptions);

            // Passes the correlation id already stored on the action for this type, so it shows
            // preselected; null when there is none.
            string selectRecordCorrelationOfCorrelationId = Action.GetRecordCorrelationFor(recordCorrelationType)?.CorrelationId;
            await searchableListComponent.Initialize(ItemSelected, selectedItemMId: selectRecordCorrelationOfCorrelationId);

            Validate();
		}

		private void ItemSelected(SearchItem item)
		{
			// A null item or raw object clears the selection, so Validate then blocks continuing.
			selectedRecordCorrelation = item?.RawObject?.CastAs<Mobile.Models.RecordCorrelation>();

            Validate();

            SaveCrashRecovery();
        }

		protected override async Task HardwareScanReceived(string value, TagType tagType)
		{
			await searchableListComponent.HardwareScanReceived(value, tagType);
		}

		protected override async Task RefreshAsync()
		{
			await base.RefreshAsync();
			Validate();
		}

		private void Validate()
		{
			var correlationId = selectedRecordCorrelation?.CorrelationId;
			// Continuing is allowed only when the selection has a non-empty correlation id.
			Adapter.CanContinue = correlationId.HasValue();

			if ( IsOffline() )
			{
				// Offline, a correlation with a positive Id gets a warning that its details can't
				// be retrieved.
				if ( selectedRecordCorrelation?.Id > 0 )
				{
					Adapter.WarningMessage = recordCorrelationType.RetrieveDetailsOfflineMessage();
				}
			}

        }

		protected async override Task BeforeNextAsync()
		{
			// Wipe out "old" Record Correlation record in the TelviNix.Models object. AddOrUpdateRecordCorrelation() doesn't do a delete.
			var existingRecordCorrelation = Action.GetRecordCorrelationFor(recordCorrelationType);
			// Only a changed correlation id triggers the clear, fetch and store; reselecting the
			// same one leaves the action untouched.
			if (existingRecordCorrelation?.CorrelationId != selectedRecordCorrelation.CorrelationId)
			{
				// Clears dynamic form values whose custom info type ids belong to the previous
				// correlation.
				Action.ClearDynamicFormFieldValuesForCustomInfoTypes(existingRecordCorrelation?.CustomInfo?.Select(c => c.TypeId));
			    if (IsOnline())
			    {
				    // The fetch runs before the store, so the stored correlation carries the
				    // retrieved custom info.
				    await this.Adapter.ShowProgressIndicatorFor(GetCustomInfoForSelectedRecordCorrelation, message: recordCorrelationType.RetrievingDataProgressMessage());
			    }

			    Action.AddOrUpdateRecordCorrelation(selectedRecordCorrelation);
			}
		}

		#region Network IApplicationNetworkReceiver Implementation

		/// <summary>
		/// Network changes re-validate so the offline warning reflects the current connection.
		/// </summary>
		protected override Task OnNetworkConnected()
		{
            Validate();
            return Task.CompletedTask;
		}

		protected override Task OnNetworkDisconnected()
		{
            Validate();
            return Task.CompletedTask;
		}

        #endregion

        #region Private Methods

        private async Task GetCustomInfoForSelectedRecordCorrelation()
        {
            var response = await recordsService.GetRecordCorrelationId(selectedRecordCorrelation.CorrelationId, (int)selectedRecordCorrelation.RecordCorrelationType);
            if (response.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(recordCorrelationType.RetrieveDetailsErrorMessage(), LocalizableStrings.RetreiveDetailsErrorTitle);
            }
			else
			{
				var customInfo = response.Data?.CustomInfo;
				// Custom info is replaced only when the response has items, so an empty result
				// keeps what the selection already had.
				if (customInfo.HasItems())
				{
					selectedRecordCorrelation.CustomInfo = customInfo;
				}
            }
        }

        #endregion
    }
}
