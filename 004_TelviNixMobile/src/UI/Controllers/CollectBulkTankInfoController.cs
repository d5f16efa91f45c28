/*
 * Collects the customer, an optional maximum capacity and an optional install date for an
 * add-bulk-tank action, and keeps Adapter.CanContinue in step with what has been entered.
 * InitializeAsync builds the customer search row and builds a max-capacity measurement component
 * only when a fixed custom asset info type record is found; install date visibility depends on
 * whether another fixed record exists. Each input callback writes its value onto Action and then
 * calls Validate, so the continue flag always reflects the latest state. PopulateView restores the
 * holder's display text when Action already carries a holder.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Constants;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CollectBulkTankInfoController : BaseActionController<ICollectBulkTankInfoAdapter,
        AddBulkTankAction, CollectBulkTankInfoController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;

        private SearchableRowComponentController<Holder> customerSearchRow;
        private CollectMeasurementComponentController maxCapacityComponent;

        private CustomAssetInfoType maxCapacityCustomAssetInfoType;
        private int? maxCapacityUnitOfMeasureType;

        public CollectBulkTankInfoController(ICollectBulkTankInfoAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
        }
        
        protected override async Task InitializeAsync()
        {
            // Awaited first so base setup is complete before Adapter and Action are used below.
            await base.InitializeAsync();

            customerSearchRow = new SearchableRowComponentController<Holder>(
                Adapter.CustomerSearch, Adapter, SearchOptions.HoldersForDelivery,
                new SearchableRowConfig<Holder>
                {
                    SelectedAction = (holder, keyedIn) =>
                    {
                        // The keyedIn flag is ignored; the selection is stored, saved for crash
                        // recovery, and then the continue flag is recomputed.
                        Action.Holder = holder;
                        SaveCrashRecovery();
                        Validate();
                    }
                });

            customerSearchRow.Initialize();
            
            // Must run before ShouldShowMaxCapacity is read, because that property depends on the
            // field set here.
            InitializeMaxCapacitySettings();

            if (ShouldShowMaxCapacity)
            {
                // When the type has a unit, the picker is limited to that one unit; otherwise
                // UnitOfMeasureTypes stays null. Values are entered as integers with volume
                // precision.
                var maxCapacityCollectOptions = new CollectMeasurementOptions
                {
                    UnitOfMeasureTypes = maxCapacityUnitOfMeasureType.HasValue ? [maxCapacityUnitOfMeasureType.Value] : null,
                    Precision = DecimalPrecision.Volume,
                    DataType = UnitOfMeasureDataTypes.Integer
                };

                // Starts from any capacity already on Action, and sends edits through
                // SetMeasurement so they reach Action and revalidate.
                maxCapacityComponent =
                    new CollectMeasurementComponentController(Adapter.MaxCapacity, Adapter, maxCapacityCollectOptions,
                        null)
                    {
                        Measurement = Action.MaxCapacity,
                        MeasurementChanged = SetMeasurement
                    };
            }
            // Set whether or not the component was created, so the view hides the row when no
            // component exists.
            Adapter.ShowMaxCapacity = ShouldShowMaxCapacity;

            // Decided once here and then only read by Validate.
            ShouldShowInstallDate = customAssetInfoTypeRepository.Exists(14);
            Adapter.ShowInstallDate = ShouldShowInstallDate;
            
            Adapter.InstallDate = new Input<DateTime?>(Action.InstallDate, date =>
            {
                Action.InstallDate = date;
                Validate();
            });


            // Runs after the components exist so that a restored holder shows in the search row.
            PopulateView();

            // Sets the initial flag; for example, a restored Action with a holder but no capacity,
            // while capacity is shown, leaves CanContinue false.
            Validate();
        }

        private void SetMeasurement(Measurement measurement)
        {
            Action.MaxCapacity = measurement;

            Validate();
        }

        private void PopulateView()
        {
            if (Action.Holder != null)
            {
                customerSearchRow.DisplayText = Action.Holder.DisplayName;
            }
        }

        private void InitializeMaxCapacitySettings()
        {
            // A null result leaves both the type and its unit unset, which hides the capacity row.
            maxCapacityCustomAssetInfoType = customAssetInfoTypeRepository.Get(13);

            if (maxCapacityCustomAssetInfoType == null)
            {
                return;
            }
            maxCapacityUnitOfMeasureType = maxCapacityCustomAssetInfoType.UnitOfMeasureTypeId;
        }


        private bool ShouldShowMaxCapacity => maxCapacityCustomAssetInfoType != null;

        /// <summary>
        /// A unit is required only when capacity is shown, the device enables units, and the type
        /// names a unit.
        /// </summary>
        private bool ShouldShowUnitOfMeasure => ShouldShowMaxCapacity && (deviceConfig.EnableUnitsOfMeasure && maxCapacityUnitOfMeasureType.HasValue);
        
        private bool ShouldShowInstallDate { get; set; }

        private void Validate()
        {
            // Each optional field counts only when shown. For example, a holder plus a capacity
            // whose UnitOfMeasure is null gives false when units are required, and true when they
            // are not.
            Adapter.CanContinue = (Action.Holder != null
                                  && (!ShouldShowMaxCapacity || Action.MaxCapacity != null)
                                  && (!ShouldShowUnitOfMeasure || Action.MaxCapacity?.UnitOfMeasure != null)
                                  && (!ShouldShowInstallDate || Action.InstallDate != null));
        }
    }
}
