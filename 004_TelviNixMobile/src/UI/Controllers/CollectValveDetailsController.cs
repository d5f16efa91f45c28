/*
 * Edits a valve entry as a secondary workflow step. It starts from options.SelectedValve or a new
 * ValveEntry, binds serial number and manufacture date inputs, and builds three searchable pick
 * rows for valve type, connection type and manufacturer. Every input or selection writes straight
 * into the shared valveEntry and then calls EnableDoneIfReady. Valve types come from the options,
 * while connection types and manufacturers are loaded from the custom asset info repository by
 * type id. GetResult returns the edited valveEntry as the workflow's result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class CollectValveDetailsController : BaseSecondaryWorkflowController<ICollectValveDetailsAdapter, CollectValveDetailsController>
    {
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
        private readonly CollectValveDetailsOptions options;
        
        private ValveEntry valveEntry;
        private SearchableRowComponentController<CustomAssetInfoOption> valveTypeRow;
        private SearchableRowComponentController<CustomAssetInfoOption> connectionTypeRow;
        private SearchableRowComponentController<CustomAssetInfoOption> manufacturerRow;

        public CollectValveDetailsController(ICollectValveDetailsAdapter adapter, CollectValveDetailsOptions options) : base(adapter)
        {
            customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
            this.options = options;
        }

        public static void Create(ICollectValveDetailsAdapter adapter, CollectValveDetailsOptions options)
            => new CollectValveDetailsController(adapter, options);

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // When a valve is passed in, this is the caller's own object, so each edit lands on
            // that instance as it is made, not only when the step finishes.
            valveEntry = options.SelectedValve ?? new ValveEntry();

            Adapter.ViewTitle = LocalizableStrings.CollectValveDetailsTitle;

            // Each keystroke updates the entry and rechecks readiness, so clearing the serial
            // number disables continuing at once.
            Adapter.ValveSerialNumber = new Input<string>(valveEntry.SerialNumber, value =>
            {
                valveEntry.SerialNumber = value;
 
                EnableDoneIfReady();
            });

            // valve type
            {
                // All three rows follow the same pattern: a required, searchable custom list whose
                // SelectedAction stores the pick on valveEntry and ignores the keyedIn flag.
                valveTypeRow = new SearchableRowComponentController<CustomAssetInfoOption>(
                    sharedAdapter: Adapter.ValveTypeRow,
                    parentAdapter: Adapter,
                    options: new SearchOptions
                    {
                        Label = LocalizableStrings.LabelValveType,
                        SearchPlaceholder = LocalizableStrings.PlaceholderSearchValveTypes,
                        SearchType = SearchType.CustomList,
                        Items = options.ValidValveTypes.Cast<ISelectableItem>().ToList(),                        
                        Required = true,
                        NoDataMessage = LocalizableStrings.NoSearchDataMessage
                    },
                    rowConfig: new SearchableRowConfig<CustomAssetInfoOption>
                    {                        
                        SelectedAction = (valveType, keyedIn) =>
                        {
                            valveEntry.ValveType = valveType;

                            EnableDoneIfReady();
                        }
                    });

                // After initialization the row shows the existing valve type's name, or nothing
                // when the entry has none yet.
                valveTypeRow.Initialize();              

                valveTypeRow.DisplayText = valveEntry.ValveType?.DisplayName;
            }

            //connection Type
            {
                // Connection types are read from the repository each time the screen initializes,
                // not taken from the options.
                var connectionTypes = customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.ConnectionType);
                connectionTypeRow = new SearchableRowComponentController<CustomAssetInfoOption>(
                    sharedAdapter: Adapter.ConnectionTypeRow,
                    parentAdapter: Adapter,
                    options: new SearchOptions
                    {
                        Label = LocalizableStrings.LabelConnectionType,
                        SearchPlaceholder = LocalizableStrings.PlaceholderSearchConnectionTypes,
                        SearchType = SearchType.CustomList,
                        Items = connectionTypes.Cast<ISelectableItem>().ToList(),
                        Required = true,
                        NoDataMessage = LocalizableStrings.NoSearchDataMessage,
                    },
                    rowConfig: new SearchableRowConfig<CustomAssetInfoOption>
                    {                        
                        SelectedAction = (connectionType, keyedIn) =>
                        {
                            valveEntry.ConnectionType = connectionType;
                            EnableDoneIfReady();
                        }
                    });

                connectionTypeRow.Initialize();

                connectionTypeRow.DisplayText = valveEntry.ConnectionType?.DisplayName;
            }

            //manufacturer
            {
                // Manufacturers come from the same repository under their own type id, so an empty
                // result leaves the row with no choices and continuing stays disabled.
                var manufacturers = customAssetInfoOptionsRepository.GetOptionsByTypeId(CustomAssetInfoTypeIds.ValveManufacturer);
                manufacturerRow = new SearchableRowComponentController<CustomAssetInfoOption>(
                    sharedAdapter: Adapter.ManufacturerRow,
                    parentAdapter: Adapter,
                    options: new SearchOptions
                    {
                        Label = LocalizableStrings.LabelManufacturer,
                        SearchPlaceholder = LocalizableStrings.PlaceholderSearchManufacturers,
                        SearchType = SearchType.CustomList,
                        Items = manufacturers.Cast<ISelectableItem>().ToList(),
                        Required = true,
                        NoDataMessage = LocalizableStrings.NoSearchDataMessage
                    },
                    rowConfig: new SearchableRowConfig<CustomAssetInfoOption>
                    {                       
                        SelectedAction = (manufacturer, keyedIn) =>
                        {
                            valveEntry.Manufacturer = manufacturer;
                            EnableDoneIfReady();
                        }
                    });

                manufacturerRow.Initialize();

                manufacturerRow.DisplayText = valveEntry.Manufacturer?.DisplayName;
            }

            //Manufacturing Date
            {
                // The date is nullable, so clearing it stores null and turns continuing off again.
                Adapter.ManufactureDate = new Input<DateTime?>(valveEntry.ManufactureDate, date =>
                {
                    valveEntry.ManufactureDate = date;
                    EnableDoneIfReady();
                });
            }
            
            // Continuing needs all five fields: a non-empty serial number, the three picks and a
            // date. For example, serial "A1" with all three picks but no date leaves CanContinue
            // false. A complete pre-filled valve can continue straight away.
            EnableDoneIfReady();
        }

        //Secondary Workflow request
        protected override object GetResult()
            => valveEntry;

        // --------private helpers----------

        private void EnableDoneIfReady()
            => Adapter.CanContinue = valveEntry.SerialNumber.HasValue() && valveEntry.ValveType != null && valveEntry.ConnectionType != null && valveEntry.Manufacturer != null && valveEntry.ManufactureDate != null;        
    }
}
