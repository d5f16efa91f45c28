/*
 * Drives a configurable workflow action whose screens, asset scanning, photo capture and printing
 * are switched by the GenericConfig and the screen list carried on the MobileAction. The
 * constructor copies those settings and defers parsing the comma-separated screen list until
 * AdditionalScreens is first read. That parsed list then feeds the value rows shown while entering
 * assets, the Collects* flags and navigation. EnterAssetsOptions turns the config strings into
 * product search flags, a lookup mode and a scan view each time it is read. Saving hands the whole
 * action to RecordsService with the session's default location, and the print methods pick the
 * thermal or HTML document service by template type.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Actions
{
    public class GenericAction : EnterAssetsAction, IActionSupportsHtmlAndThermalPrinting
    {
        private readonly ICapabilities capabilities;
        private readonly IEventTracker eventTracker;
        private readonly RecordsService service;
        private readonly IPreferencesManager preferencesManager;
        private readonly bool isSavedWithNoAssets;
        private readonly bool supportsContainers;
        /// <summary>
        /// Parsed once, on the first read of AdditionalScreens, so the follow-on tracker flag is
        /// read at that moment rather than at construction.
        /// </summary>
        private readonly Lazy<IEnumerable<GenericActionAdditionalScreen>> getAdditionalScreens;
        private const int GenericActionMaxPhotos = 5;
        /// <summary>
        /// The device configuration as it was when the action was built; it is not read again
        /// afterwards.
        /// </summary>
        private readonly DeviceConfig deviceConfig;

        private readonly HtmlGenericActionDocumentService htmlDocumentService;
        private readonly ThermalGenericActionDocumentService thermalDocumentService;
        
        public GenericConfig GenericConfig { get; }
        public string PrintTemplate { get; set; }
        public PrintTemplateTypes PrintTemplateType { get; set; }
        
        /// <summary>
        /// Photo capture needs both switches on: the action's flag, where null counts as false, and
        /// the device's flag.
        /// </summary>
        private bool PhotoCaptureEnabledConfig => GenericConfig.PhotoCaptureEnabled.GetValueOrDefault() && deviceConfig.PhotoCaptureEnabled;

        // map screem type to a function that can translate an action into a string representation of the relevant value
        private readonly Dictionary<MobileViews, Func<GenericAction, string>> rowValues =
            new()
            {
                { MobileViews.SelectProductCode, a => a.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Name },
                { MobileViews.SelectHolder, c => c.GetActionData<Holder>(ActionDataType.Holder)?.DisplayName },
                { MobileViews.SelectOwnership, d => d.GetActionData<Ownership>(ActionDataType.Ownership)?.Name },
                { MobileViews.SelectLocation, e => e.GetActionData<Location>(ActionDataType.Location)?.Name},
                { MobileViews.EnterLotNumber, f => f.GetActionData<ScannedItem>(ActionDataType.LotNumber).TagValueOrDefault() }
            };

        /// <summary>
        /// Labels for the same five views that rowValues covers; GetEnterAssetsValueRows filters on
        /// these keys, so a view must be in both dictionaries to produce a row.
        /// </summary>
        private readonly Dictionary<MobileViews, string> rowLabels =
            new()
            {
                { MobileViews.SelectProductCode, LocalizableStrings.LabelProductCode },
                { MobileViews.SelectHolder, LocalizableStrings.LabelCustomer },
                { MobileViews.SelectOwnership, LocalizableStrings.LabelOwnership },
                { MobileViews.SelectLocation, LocalizableStrings.LabelLocation },
                { MobileViews.EnterLotNumber, LocalizableStrings.LabelLotNumber }
            };
        /// <summary>
        /// Builds a new options object on every read, so the search flags, the asset processor and
        /// the rows are recomputed each time. In the LookupType and ScanAssetsView expressions ??
        /// binds tighter than ?:, so a null config or null flag counts as false, giving
        /// LookupByAction and the full ScanAssets view.
        /// </summary>
        public override EnterAssetsOptions EnterAssetsOptions => new()
        {
            PhotoCaptureEnabled = PhotoCaptureEnabledConfig,
            ScanOptions = new AssetsEntryOptions
            {
                ProductSearchType = GetProductSearchType(),
                FetchContainerChildren = supportsContainers,
                AssetEntryProcessor = GetAssetProcessor(),
                DisableKeyIn = GenericConfig.DisableKeyIn,
                LookupType = GenericConfig?.DisableAssetOnlineLookup ?? false ? LookupTypes.Local : LookupTypes.LookupByAction,
                SimpleScanAssetsOptions = SimpleScanAssetsOptions.From(GenericConfig)
            },
            Rows = GetEnterAssetsValueRows(),
            ScanAssetsView = GenericConfig?.UseSimpleScanAssetsScreen ?? false? MobileViews.SimpleScanAssets : MobileViews.ScanAssets
        };
        
        /// <summary>
        /// Combines the two config strings into one flag set, and an empty string contributes
        /// nothing. For example AllowNotScannedAssets "Full" with AllowHardGoods "true" gives
        /// ActiveProductCodes | FullProductCodes | HardGoods, while neither set gives None.
        /// </summary>
        private ProductSearchTypes GetProductSearchType()
        {
            if (GenericConfig.AllowNotScannedAssets.HasValue() && GenericConfig.AllowHardGoods.HasValue())
            {
                ProductSearchTypes assetSearchType = GetAssetSearchType();
                ProductSearchTypes hardGoodSearchType = GetHardGoodSearchType();

                return assetSearchType | hardGoodSearchType;
            }

            if (GenericConfig.AllowNotScannedAssets.HasValue())
            {
                return GetAssetSearchType();
            }

            if (GenericConfig.AllowHardGoods.HasValue())
            {
                return GetHardGoodSearchType();
            }

            return ProductSearchTypes.None;
        }

        /// <summary>
        /// Matching is case-insensitive. "true" and "active" both limit the search to active
        /// product codes, "all" uses AllProductCodes with no Active flag, and any other text yields
        /// None, so an unrecognized value adds no product codes.
        /// </summary>
        private ProductSearchTypes GetAssetSearchType()
        {
            ProductSearchTypes productSearchType;
            switch (GenericConfig.AllowNotScannedAssets.ToLower())
            {
                case "all":
                    productSearchType = ProductSearchTypes.AllProductCodes;
                    break;
                case "full":
                    productSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.FullProductCodes;
                    break;
                case "bulk":
                    productSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.BulkProductCodes;
                    break;
                case "container":
                    productSearchType = ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.ContainerProductCodes;
                    break;
                case "active":
                    productSearchType = ProductSearchTypes.ActiveProductCodes;
                    break;
                case "true":
                    productSearchType = ProductSearchTypes.ActiveProductCodes;
                    break;
                default:
                    productSearchType = ProductSearchTypes.None;
                    break;
            }

            return productSearchType;
        }
        /// <summary>
        /// Every recognized value ("all", "active", "true") maps to the same HardGoods flag;
        /// anything else yields None.
        /// </summary>
        private ProductSearchTypes GetHardGoodSearchType()
        {
            ProductSearchTypes productSearchType;
            switch (GenericConfig.AllowHardGoods.ToLower())
            {
                case "all":
                    productSearchType = ProductSearchTypes.HardGoods;
                    break;
                case "active":
                    productSearchType = ProductSearchTypes.HardGoods;
                    break;
                case "true":
                    productSearchType = ProductSearchTypes.HardGoods;
                    break;
                default:
                    productSearchType = ProductSearchTypes.None;
                    break;
            }

            return productSearchType;
        }

        /// <summary>
        /// Volume collection is the only case that attaches an entry processor; otherwise the scan
        /// screen gets null. The container is asked again on each read of EnterAssetsOptions.
        /// </summary>
        private IAssetEntryProcessor GetAssetProcessor()
        {
            if (!GenericConfig.CollectVolume)
            {
                return null;
            }

            return IoC.Resolve<SetVolumeAssetEntryProcessor>();
        }

        /// <summary>
        /// Yields one label/value row for each parsed screen whose view has a label, in the order
        /// the screens were configured. Rows are produced lazily as the sequence is enumerated, and
        /// screens whose view has no label get no row.
        /// </summary>
        private IEnumerable<IValueRow> GetEnterAssetsValueRows()
        {
            var valueRowScreens = AdditionalScreens.Where(a => rowLabels.ContainsKey(a.MobileView));
            foreach (var screen in valueRowScreens)
            {
                // Each row's delegates capture that iteration's screen and read the action data
                // when they are invoked, so a row shows the current selection. The action passed
                // in is cast back to GenericAction to reach GetActionData.
                yield return new LabelValueRow
                {
                    Label = action => rowLabels[screen.MobileView],
                    Value = action => rowValues[screen.MobileView].Invoke(action.CastAs<GenericAction>())
                };
            }
        }

        /// <summary>
        /// Resolves its services from IoC and copies settings from the MobileAction; a null
        /// PrintTemplateType becomes the enum's default value.
        /// </summary>
        public GenericAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) 
            : base(action, config, state, geolocationService)
        {
            capabilities = IoC.Resolve<ICapabilities>();
            eventTracker = IoC.Resolve<IEventTracker>();
            service = IoC.Resolve<RecordsService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            htmlDocumentService = IoC.Resolve<HtmlGenericActionDocumentService>();
            thermalDocumentService = IoC.Resolve<ThermalGenericActionDocumentService>();
            isSavedWithNoAssets = action.IsSavedWithNoAssets;
            supportsContainers = action.SupportsContainers;
            GenericConfig = action.GenericConfig;
            PrintTemplate = action.PrintTemplate;
            PrintTemplateType = action.PrintTemplateType.GetValueOrDefault();
            getAdditionalScreens = new Lazy<IEnumerable<GenericActionAdditionalScreen>>(() =>
                GetAdditionalScreens(action.AdditionalScreens, preferencesManager.CurrentUserIsFollowOnTracker));
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        /// <summary>
        /// The base check runs first and can veto any step. After it, three views are gated by this
        /// action's settings and every other view is allowed.
        /// </summary>
        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (!base.CanNavigateTo(step))
            {
                return false;
            }

            var mobileView = step.View;

            if (mobileView == MobileViews.EnterAssets)
            {
                // An action saved with no assets skips the asset entry screen.
                return !isSavedWithNoAssets;
            }
            
            if (mobileView == MobileViews.PhotoGallery)
            {
                return PhotoCaptureEnabledConfig;
            }

            if (mobileView == MobileViews.PublishReceipt)
            {
                // Either template type opens the receipt step, as long as printing is enabled and
                // a template is present.
                return GenericConfig.PrintingEnabled && PrintTemplate.HasValue();
            }
            
            return true;
        }

        public bool CollectsProductCode => 
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.ProductCode);
        
        public bool CollectsOwnership => 
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.Ownership);
        
        public bool CollectsUseState => 
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.UseState);
        
        public bool CollectsLocation => 
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.Location);
        
        /// <summary>
        /// Both the internal and the Fot holder screen types count as collecting a holder.
        /// </summary>
        public bool CollectsHolder => 
            AdditionalScreens.Any(s => s.Type.In(GenericActionScreenType.Holder, GenericActionScreenType.FotHolder));
        
        public bool CollectsLotNumber =>
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.LotNumber);
        
        public bool CollectsRecordCorrelationId =>
            AdditionalScreens.Any(s => s.Type == GenericActionScreenType.RecordCorrelationId);

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            // When the session has no default location, the record is created with location id 0.
            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;
            await service.CreateGenericActionRecord(this, locationId);
        }

        /// <summary>
        /// Parses a comma-separated, case-insensitive list such as "Holders,Location(Warehouse)"
        /// into screens. It keeps the entry order and drops empty entries and names the user type
        /// does not support. For a user without isFotUser, that example gives Holder with no filter
        /// and Location with filter "warehouse", because the filter is lowercased along with the
        /// rest.
        /// </summary>
        public static List<GenericActionAdditionalScreen> GetAdditionalScreens(string additionalScreens, bool isFotUser)
        {
            if (additionalScreens.DoesNotHaveValue())
            {
                return new List<GenericActionAdditionalScreen>();
            }

            var typeStrings = additionalScreens.ToLower().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
            var screens = new List<GenericActionAdditionalScreen>();

            foreach (var typeString in typeStrings)
            {
                var screenType = typeString;
                string filterString = null;
                // Everything after the first '(' becomes the filter, with trailing ')' removed;
                // the name is the text before it.
                var filterIndex = typeString.IndexOf('(');
                if (filterIndex > -1)
                {
                    filterString = typeString.Substring(filterIndex + 1).TrimEnd(')');
                    screenType = typeString.Substring(0, filterIndex);
                }

                // TrimEnd removes every trailing 's', so plural names like "holders" or
                // "productcodes" match the singular cases below.
                screenType = screenType.TrimEnd('s');
                // Users flagged by isFotUser get only the holder screen, while other users get the
                // seven types below. An entry with no match returns null and is skipped. Entries
                // are not trimmed, so " holder" with a leading space matches nothing.
                var result = isFotUser ? GetFotUserAdditionalScreen(screenType, filterString) : GetInternalUserAdditionalScreen(screenType, filterString);
                
                if (result != null)
                {
                    screens.Add(result);
                }
            }

            return screens;
        }

        /// <summary>
        /// The one screen this user type gets is typed FotHolder, which keeps it apart from the
        /// internal Holder screen while it still counts for CollectsHolder.
        /// </summary>
        private static GenericActionAdditionalScreen GetFotUserAdditionalScreen(string screenType, string filterString)
        {
            switch (screenType)
            {
                case "holder":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.FotHolder,
                        FilterString = filterString
                    };
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Maps a singular lowercased name to its screen type; "recordcorrelation" is the name for
        /// RecordCorrelationId.
        /// </summary>
        private static GenericActionAdditionalScreen GetInternalUserAdditionalScreen(string screenType, string filterString)
        {
            switch (screenType)
            {
                case "productcode":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.ProductCode,
                        FilterString = filterString
                    };
                case "ownership":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.Ownership,
                        FilterString = filterString
                    };
                case "usestate":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.UseState,
                        FilterString = filterString
                    };
                case "location":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.Location,
                        FilterString = filterString
                    };
                case "holder":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.Holder,
                        FilterString = filterString
                    };
                case "lotnumber":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.LotNumber,
                        FilterString = filterString
                    };
                case "recordcorrelation":
                    return new GenericActionAdditionalScreen
                    {
                        Type = GenericActionScreenType.RecordCorrelationId,
                        FilterString = filterString
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reading this forces the lazy parse on first use; every Collects* property and the value
        /// rows share the same parsed list.
        /// </summary>
        private IEnumerable<GenericActionAdditionalScreen> AdditionalScreens => 
            getAdditionalScreens.Value;

        public Holder Holder => GetActionData<Holder>(ActionDataType.Holder);
        
        public DateTime? PrintedDate { get; set; }
        
        public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
        {
            return thermalDocumentService.CreatePrintJobsFor(this, language);
        }

        public string GetHtmlDocument()
        {
            return htmlDocumentService.CreateHtmlDocumentForDisplay(this);
        }

        /// <summary>
        /// Display and sync HTML come from the same service but through separate methods.
        /// </summary>
        public string GetHtmlDocumentToSync()
        {
            return htmlDocumentService.CreateHtmlDocumentForSync(this);
        }

        /// <summary>
        /// This action never asks for a delivery counter.
        /// </summary>
        public bool RequiresDeliveryCounter => false;

        /// <summary>
        /// Thermal printing only applies to thermal (text-only) templates; HTML templates go through
        /// HtmlTemplateHasValue.
        /// </summary>
        public bool IsThermalReceiptPrintingEnabled => GenericConfig.PrintingEnabled 
                                                       && PrintTemplateType == PrintTemplateTypes.Thermal
                                                       && PrintTemplate.HasValue();

        /// <summary>
        /// Holds only for HTML templates, so at most one of this and
        /// IsThermalReceiptPrintingEnabled is true for a given template type.
        /// </summary>
        public bool HtmlTemplateHasValue => GenericConfig.PrintingEnabled
                                            && PrintTemplateType == PrintTemplateTypes.Html 
                                            && PrintTemplate.HasValue();

        public ProductCode SelectedProductCode => GetActionData<ProductCode>(ActionDataType.ProductCode);

        public Ownership SelectedOwnership => GetActionData<Ownership>(ActionDataType.Ownership);

        public Location SelectedLocation => GetActionData<Location>(ActionDataType.Location);

        public UseState SelectedUseState => GetActionData<UseState>(ActionDataType.UseState);

        public ScannedItem EnteredLotNumber => GetActionData<ScannedItem>(ActionDataType.LotNumber);

        public DateTime? LotExpirationDate => GetActionData<DateTime?>(ActionDataType.ExpirationDate);

        /// <summary>
        /// Generates a formatted print document suitable for storage in the documents table
        /// </summary>
        /// <returns>Appropriate content to be printed via the app (Text or HTML)</returns>
        public string GetFormattedPrintDocument()
        {
            try
            {
                // A device that cannot print, or an action with no template, produces no document;
                // the config's PrintingEnabled flag is not checked here.
                if (!capabilities.CanPrint || PrintTemplate.DoesNotHaveValue())
                {
                    return null;
                }

                // Any template type other than thermal (text-only) is rendered as HTML for sync.
                return PrintTemplateType == PrintTemplateTypes.Thermal ? 
                    thermalDocumentService.CreateTextOnlyDocumentFor(this)
                    : htmlDocumentService.CreateHtmlDocumentForSync(this);
            }
            catch (Exception e)
            {
                // Due to pre-existing issues with templates in the field, log potential exceptions
                // rather than throwing.
                eventTracker.TrackEvent($"Failed to generate print document for generic action {ActionId}", e.ToString());
            }

            // Reached only after a caught exception, so callers get null both when there is no
            // template and when rendering fails.
            return null;
        }

    }
}
