/*
 * Drives a modal settings screen where the user picks a working location, an inventory location (a
 * truck, or a deliver-from location when paperless delivery is on), and, only with paperless
 * delivery, a delivery route. Initialization reads the current values from the authentication
 * session, copies them into the Selected properties, builds the searchable rows, and validates.
 * Row selections and scans update the Selected values and revalidate. Choosing a working location
 * also narrows the route search to that branch. Done writes the choices back into the session and
 * publishes a database sync message describing only what changed. Cancel asks for confirmation
 * when anything differs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Core.Specifications;

namespace TelviNix.Mobile.UI.Controllers
{
    public class UserSettingsController : BaseModalController<IUserSettingsAdapter, UserSettingsController>
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly DeviceConfig deviceConfig;
        private readonly LocationRepository locationRepository;
        private readonly INavigationProvider navigationProvider;

        private readonly UserDetails userDetails;

        private SearchableRowComponentController<Location> workingLocationRow;
        private SearchableRowComponentController<Location> inventoryLocationRow;
        private SearchableRowComponentController<DeliveryRoute> routeRow;

        /// <summary>
        /// Values as they stood at initialization. They are compared with the Selected properties
        /// to detect changes in Done, Cancel and DataHasNotChanged.
        /// </summary>
        private Location currentWorkingLocation;
        private Location currentInventoryLocation;
        private DeliveryRoute currentRoute;
        private Location SelectedWorkingLocation { get; set; }
        private Location SelectedInventoryLocation { get; set; }
        private DeliveryRoute SelectedRoute { get; set; }

        public UserSettingsController(IUserSettingsAdapter adapter) : base(adapter)
        {
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            locationRepository = IoC.Resolve<LocationRepository>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            userDetails = IoC.Resolve<ConfigRepository>().GetUserDetails();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            // The working location is looked up only when the session holds an id. Otherwise it
            // stays null and Done remains disabled until one is picked.
            currentWorkingLocation = preferencesManager.AuthenticationSession.DefaultLocationTId.HasValue ? locationRepository.GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId) : null;
            currentInventoryLocation = preferencesManager.AuthenticationSession.InventoryLocation;
            currentRoute = preferencesManager.AuthenticationSession.DeliveryRoute;

            SelectedWorkingLocation = currentWorkingLocation;
            SelectedInventoryLocation = currentInventoryLocation;
            SelectedRoute = currentRoute;

            Adapter.ViewTitle = LocalizableStrings.ViewTitleUserSettings;

            // The rows must be configured before InitializeSearchableRows calls Initialize on
            // them. The route row's options read SelectedWorkingLocation, so the Selected values
            // are assigned first.
            ConfigureWorkingLocationRow();
            ConfigureInventoryLocationRow();
            ConfigureDeliveryRouteRow();
            InitializeSearchableRows();

            Adapter.Scan = Scan;
            Adapter.Done = Done;
            Adapter.CancelAsync = Cancel;

            Validate();
        }

        private bool IsUsingPodDelivery => deviceConfig.IsPaperlessDeliveryFeatureEnabled;
        
        /// <summary>
        /// When the route is not shown, routeRow is never created, so every route-row access below
        /// is guarded by ShowRoute.
        /// </summary>
        private bool ShowRoute => IsUsingPodDelivery;

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            Validate();
        }

        private void InitializeSearchableRows()
        {
            workingLocationRow.Initialize();
            // An unset working location shows a null name, while an unset inventory location shows
            // the "not set" text.
            workingLocationRow.DisplayText = SelectedWorkingLocation?.Name;

            inventoryLocationRow.Initialize();
            inventoryLocationRow.DisplayText = SelectedInventoryLocation?.Name ?? LocalizableStrings.NotSet;

            if (ShowRoute)
            {
                routeRow.Initialize();
                SetRouteDisplay(SelectedWorkingLocation);
            }
        }

        private void ConfigureWorkingLocationRow()
        {
            workingLocationRow = new SearchableRowComponentController<Location>(
                Adapter.WorkingLocationRow,
                Adapter,
                new SearchOptions
                {
                    Label = LocalizableStrings.LabelWorkingLocation,
                    SearchPlaceholder = LocalizableStrings.PlaceholderSearchLocation,
                    SearchType = SearchType.BranchLocations,
                    Required = true,
                    NoDataMessage = LocalizableStrings.SearchLocationsNoDataMessage,
                },
                new SearchableRowConfig<Location>
                {
                    SelectedAction = (location, keyedIn) =>
                    {
                        SelectedWorkingLocation = location;
                        // Re-scopes the route search to the new location's branch and refreshes
                        // the route label. The selected route itself is kept.
                        UpdateRouteForLocation(location);
                        Validate();
                    }
                }
            );
        }

        private void UpdateRouteForLocation(Location workingLocation)
        {
            if (!ShowRoute)
            {
                return;
            }

            routeRow.SetOptions(RouteOptions(workingLocation));

            SetRouteDisplay(workingLocation);
        }

        private void SetRouteDisplay(Location workingLocation)
        {
            // A route belonging to a different branch than the working location is labelled with
            // its own location's MId. For example, route "North" with BranchLocationId 4 and
            // working location TId 9 looks up location 4 and shows "North (<its MId>)".
            var routeHasDifferentLocation = SelectedRoute != null && workingLocation != null && workingLocation.TId != SelectedRoute.BranchLocationId;

            if (routeHasDifferentLocation)
            {
                var routeLocation = locationRepository.GetLocation(SelectedRoute?.BranchLocationId);
                routeRow.DisplayText = "{0} ({1})".FormatUsing(SelectedRoute?.Name, routeLocation?.MId);
            }
            else
            {
                // When the branches match or either side is unset, only the route name or "not
                // set" is shown.
                routeRow.DisplayText = SelectedRoute?.Name ?? LocalizableStrings.NotSet;
            }
        }
        
        private void ConfigureInventoryLocationRow()
        {
            // With paperless delivery the row is labelled deliver-from, searches branch locations
            // and trucks, is required, and has no "none" item. Without it, the row is labelled
            // truck, searches trucks only, is optional, and offers "not set" as the none item.
            inventoryLocationRow = new SearchableRowComponentController<Location>(
                Adapter.InventoryLocationRow,
                Adapter,
                new SearchOptions
                {
                    Label = IsUsingPodDelivery ? LocalizableStrings.LabelDeliverFrom : LocalizableStrings.LabelTruck,
                    SearchPlaceholder = IsUsingPodDelivery ? LocalizableStrings.PlaceholderSearchLocationAndTruck : LocalizableStrings.PlaceholderSearchTruck,
                    SearchType = IsUsingPodDelivery ? SearchType.BranchLocationsAndTrucks : SearchType.Trucks,
                    Required = IsUsingPodDelivery,
                    NoDataMessage = LocalizableStrings.SearchLocationsAndTrucksNoDataMessage,
                    NoneItemText = IsUsingPodDelivery ? null : LocalizableStrings.NotSet,
                },
                new SearchableRowConfig<Location>
                {
                    SelectedAction = (location, keyedIn) =>
                    {
                        SelectedInventoryLocation = location;
                        Validate();
                    }
                }
            );
        }

        private void ConfigureDeliveryRouteRow()
        {
            if (!ShowRoute)
            {
                // The route row is hidden and never constructed when paperless delivery is off.
                Adapter.ShowRouteRow = false;
                return;
            }

            routeRow = new SearchableRowComponentController<DeliveryRoute>(
                Adapter.RouteRow,
                Adapter,
                RouteOptions(SelectedWorkingLocation),
                new SearchableRowConfig<DeliveryRoute>
                {
                    SelectedAction = (route, keyedIn) =>
                    {
                        SelectedRoute = route;
                        Validate();
                    }
                }
            );

            Adapter.ShowRouteRow = true;
        }

        /// <summary>
        /// BranchLocationId limits route searches to the working location's branch. It is null when
        /// no working location is chosen. A "no route" item lets the user clear the route.
        /// </summary>
        private SearchOptions RouteOptions(Location workingLocation)
        {
            return new SearchOptions()
            {
                Label = LocalizableStrings.LabelRoute,
                SearchPlaceholder = LocalizableStrings.PlaceholderSearchRoute,
                SearchType = SearchType.DeliveryRoutes,
                BranchLocationId = workingLocation?.TId,
                NoDataMessage = LocalizableStrings.SearchRoutesNoDataMessage,
                NoneItemText = LocalizableStrings.NoRoute,
            };
        }

        private void Validate()
        {
            var hasWorkingLocation = SelectedWorkingLocation != null;
            // Without paperless delivery the inventory location is optional, so it counts as
            // satisfied even when null.
            var hasInventoryLocation = SelectedInventoryLocation != null || !IsUsingPodDelivery;

            // Done is enabled only while online with the required selections present. This is why
            // it is rerun on every selection and network change.
            Adapter.EnableDone = IsOnline() && hasWorkingLocation && hasInventoryLocation;
        }

        private void Done()
        {
            // With nothing changed, the screen closes without touching the session or starting a
            // sync.
            if (DataHasNotChanged)
            {
                Adapter.CancelAndDismiss();
                return;
            }

            // The session is read, modified and assigned back through the preferences manager's
            // property.
            var authSession = preferencesManager.AuthenticationSession;
            authSession.DefaultLocationTId = SelectedWorkingLocation?.TId;
            authSession.InventoryLocation = SelectedInventoryLocation;
            
            // The route is written only when the route row exists. Otherwise the session's route
            // is left as it was.
            if (ShowRoute)
            {
                authSession.DeliveryRoute = SelectedRoute;
            }
            
            preferencesManager.AuthenticationSession = authSession;

            // The sync is forced for both live and reference data, and the parent adapter refresh
            // is skipped.
            var options = new DatabaseSyncOptions
            {
                ForceLiveUpdate = true,
                ForceReferenceUpdate = true,
                SkipParentAdapterRefresh = true,
            };

            // Old/new pairs are filled only for values whose ids differ. For example, a working
            // location change from TId 3 to 5 sets both working-location fields, while an
            // unchanged inventory location leaves its pair unset.
            if (SelectedWorkingLocation?.TId != currentWorkingLocation?.TId)
            {
                options.NewWorkingLocation = SelectedWorkingLocation;
                options.OldWorkingLocation = currentWorkingLocation;
            }

            if (SelectedInventoryLocation?.TId != currentInventoryLocation?.TId)
            {
                options.NewInventoryLocation = SelectedInventoryLocation;
                options.OldInventoryLocation = currentInventoryLocation;
            }

            if (SelectedRoute?.Id != currentRoute?.Id)
            {
                options.NewDeliveryRoute = SelectedRoute;
                options.OldDeliveryRoute = currentRoute;
            }
            
            IoC.Resolve<MessageQueue>().Publish(new DatabaseSyncMessage { Options = options });

            Adapter.CancelAndDismiss();
        }

        /// <summary>
        /// Compares by TId or Id rather than by reference, so two nulls count as unchanged.
        /// </summary>
        private bool DataHasNotChanged => currentWorkingLocation?.TId == SelectedWorkingLocation?.TId
                                          && currentInventoryLocation?.TId == SelectedInventoryLocation?.TId
                                          && currentRoute?.Id == SelectedRoute?.Id;
        
        private async Task Cancel()
        {
            // Short-circuits, so the confirmation dialog appears only when something differs.
            // Declining it keeps the screen open.
            var discardChanges = DataHasNotChanged || await Adapter.ConfirmAsync(LocalizableStrings.ConfirmCancelTitle, LocalizableStrings.ConfirmCancelMessage, LocalizableStrings.Cancel, LocalizableStrings.DontCancel);

            if (discardChanges)
            {
                Adapter.CancelAndDismiss();
            }
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            // Reruns validation because being online is part of the Done condition.
            Validate();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            Validate();
        }

        #region Barcode Hardware Scan

        private async Task Scan()
        {
            // Opens the camera scan modal. An empty result does nothing, and only the first
            // scanned item is used.
            var result = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, ScanOptions);

            if (result.None())
            {
                return;
            }

            ParseScan(result.First());
        }

        /// <summary>
        /// A new options object is built on each access. Success is not signalled by the scanner
        /// because it is signalled only after the user picks a location type.
        /// </summary>
        private ScanItemsOptions ScanOptions => new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanLocationOrTruck,
            ItemTypes = [ScanItemType.BranchOrTruckLocationStr],
            NotifyUserOnSuccess = false,
        };

        protected override Task HardwareScanReceived(string value, TagType tagType)
        {
            // Hardware scans are checked against a specification built from the same item types
            // and options that the camera scan uses.
            var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanOptions.ItemTypes);
            specification.Options = ScanOptions;

            var scannedItem = ScannedItem.FromHardwareScan(value);

            if (!specification.IsSatisfiedBy(scannedItem))
            {
                NotifyUser(false);
            }
            
            ParseScan(scannedItem);

            return Task.CompletedTask;
        }

        private void ParseScan(ScannedItem scannedItem)
        {
            // Any scanned item that is not a Location is signalled as a failed scan and ignored.
            if (scannedItem.Item is not Location location)
            {
                NotifyUser(false);
                return;
            }
            
            PromptForLocationType(location);
        }

        /// <summary>
        /// A scanned location could fill either field, so the user chooses through a menu. The
        /// success sound plays only after a choice is made.
        /// </summary>
        private void PromptForLocationType(Location location)
        {
            var options = new List<MenuOption>() 
            {
                new(LocalizableStrings.LabelWorkingLocation, () =>
                {
                    SetWorkingLocationFromScan(location);
                    NotifyUser(true);
                }
                ),
                new(LocalizableStrings.LabelDeliverFrom, () => 
                {
                    SetInventoryLocationFromScan(location);
                    NotifyUser(true);
                }),
            };

            Adapter.PlaySound(Sound.SelectionNeeded);
            Adapter.ShowMenu(LocalizableStrings.TagTypeTitle, options);
        }

        /// <summary>
        /// Mirrors the row's own selection handler, but also sets the row text because this
        /// selection does not go through the row.
        /// </summary>
        private void SetWorkingLocationFromScan(Location location)
        {
            SelectedWorkingLocation = location;
            workingLocationRow.DisplayText = location?.Name;
            UpdateRouteForLocation(location);
            Validate();
        }

        /// <summary>
        /// Unlike the working location, this does not affect the route row.
        /// </summary>
        private void SetInventoryLocationFromScan(Location location)
        {
            SelectedInventoryLocation = location;
            inventoryLocationRow.DisplayText = location?.Name;
            Validate();
        }

        #endregion
    }
}
