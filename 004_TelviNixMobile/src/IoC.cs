/*
 * Static service locator. Initialize stores an IIocContainer, and every Resolve and Register
 * member forwards to it, so Initialize must run before any of them or the null field throws a
 * NullReferenceException. RegisterSharedDependencies fills the container with shared services,
 * repositories, validators and specifications through this class's own registration methods.
 * Object lifetimes come from the container passed in. With IoCImplementation, a singleton is one
 * object reused by every resolve, and a multi-instance type is built anew on each resolve. Other
 * code, such as ActionMediaFile.FullPath, calls Resolve here directly instead of receiving its
 * services.
 */
using System;
using System.Collections.Generic;
using TinyIoC;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Registries;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Services.VoiceEntry;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.UI.Services;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.DynamicForms;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Mobile.UI.Controllers.Services;
using TelviNix.Mobile.UI.Services;

namespace TelviNix.Mobile
{
    public static class IoC
    {
        /// <summary>
        /// Only Initialize sets this. Calling Initialize again with a different container hides the
        /// earlier registrations, unless both wrap the same store, as two IoCImplementation objects
        /// do through TinyIoCContainer.Current.
        /// </summary>
        private static IIocContainer container;

        /// <summary>
        /// The argument is stored as given, so a null container only fails at the next Resolve or
        /// Register call.
        /// </summary>
        public static void Initialize(IIocContainer iocContainer)
        {
            container = iocContainer;
        }

        /// <summary>
        /// How long the returned object lives follows how T was registered: a singleton gives the
        /// same object each time, and a multi-instance type gives a new one.
        /// </summary>
        public static T Resolve<T>() where T : class
        {
            return container.Resolve<T>();
        }

        /// <summary>
        /// Keys are constructor parameter names and values are the arguments to use for them.
        /// IoCImplementation converts them with NamedParameterOverloads before resolving.
        /// </summary>
        public static T Resolve<T>(IDictionary<string, object> namedParameters) where T : class
        {
            return container.Resolve<T>(namedParameters);
        }

        /// <summary>
        /// Registers every type in the sequence as an implementation of TInterface in one call, and
        /// passes the sequence on unchanged.
        /// </summary>
        public static void RegisterMultiple<TInterface>(IEnumerable<Type> implementationTypes) where TInterface : class
        {
            container.RegisterMultiple<TInterface>(implementationTypes);
        }

        /// <summary>
        /// Each Resolve&lt;TInterface&gt; after this builds a fresh TConcrete, so callers never
        /// share state through these objects.
        /// </summary>
        public static void RegisterMultiInstance<TInterface, TConcrete>()
            where TInterface : class
            where TConcrete : class, TInterface
        {
            container.RegisterAsMultiInstance<TInterface, TConcrete>();
        }

        /// <summary>
        /// Registers the concrete class under its own type, with the same build-per-resolve
        /// lifetime.
        /// </summary>
        public static void RegisterMultiInstance<TConcrete>() where TConcrete : class
        {
            container.RegisterAsMultiInstance<TConcrete>();
        }

        /// <summary>
        /// Registers an already-built object for T through the container's Register.
        /// RegisterSingleton(T instance) instead goes through RegisterAsSingleton.
        /// </summary>
        public static void Register<T>(T instance) where T : class
        {
            container.Register(instance);
        }

        /// <summary>
        /// The first Resolve&lt;TInterface&gt; builds TConcrete, and every later resolve returns
        /// that same object, so any state it keeps is shared app-wide.
        /// </summary>
        public static void RegisterSingleton<TInterface, TConcrete>()
            where TInterface : class
            where TConcrete : class, TInterface
        {
            container.RegisterAsSingleton<TInterface, TConcrete>();
        }

        public static void RegisterSingleton<TConcrete>() where TConcrete : class
        {
            container.RegisterAsSingleton<TConcrete>();
        }

        /// <summary>
        /// Makes every Resolve&lt;T&gt; return the given object. IoCImplementation does this with a
        /// factory that returns the captured instance.
        /// </summary>
        public static void RegisterSingleton<T>(T instance) where T : class
        {
            container.RegisterAsSingleton(instance);
        }

        /// <summary>
        /// Must run after Initialize. A singleton built with a multi-instance dependency keeps the
        /// instance created with it. Only direct resolves of the multi-instance type get fresh
        /// objects.
        /// </summary>
        public static void RegisterSharedDependencies()
        {
            // Five of these seven singletons are registered by class alone, so they must be
            // resolved by that class. Only IDeviceConfigManager and
            // IFieldValueVoiceEntryPostProcessorFactory resolve through an interface.
            RegisterSingleton<AppData>();
            RegisterSingleton<TemporaryActionData>();
            RegisterSingleton<MessageQueue>();
            RegisterSingleton<CustomAssetInfoOptionsService>();
            RegisterSingleton<IDeviceConfigManager, DeviceConfigManager>();
            RegisterSingleton<DeliveryReceiptTemplateDocumentFactory>();
            RegisterSingleton<IFieldValueVoiceEntryPostProcessorFactory, FieldValueVoiceEntryPostProcessorFactory>();

            // Every type in this block is multi-instance. Each resolve, including each injection
            // into another object, gets a new instance.
            RegisterMultiInstance<IProductCodeTemplateSelector, ProductCodeTemplateSelector>();
            RegisterMultiInstance<IDynamicFormRepository, DynamicFormRepository>();
            RegisterMultiInstance<IFormFieldRepository, FormFieldRepository>();
            RegisterMultiInstance<IGeolocationSelector, GeolocationSelector>();
            RegisterMultiInstance<IGeolocationApplicator, GeolocationApplicator>();
            RegisterMultiInstance<ITermLookupService, TermLookupService>();
            RegisterMultiInstance<IActionRepository, ActionRepository>();
            RegisterMultiInstance<IBlockedAssetsRepository, BlockedAssetsRepository>();
            RegisterMultiInstance<ICustomAssetInfoTypeProductCodeMapRepository, CustomAssetInfoTypeProductCodeMapRepository>();
            RegisterMultiInstance<ICustomAssetInfoTypeRepository, CustomAssetInfoTypeRepository>();
            RegisterMultiInstance<ICustomAssetInfoOptionsRepository, CustomAssetInfoOptionsRepository>();
            RegisterMultiInstance<ICustomAssetInfoTypeSubActionRepository, CustomAssetInfoTypeSubActionRepository>();
            RegisterMultiInstance<IUnitOfMeasureConverterFactory, UnitOfMeasureConverterFactory>();
            RegisterMultiInstance<IDateValidationModeSelector, DateValidationModeSelector>();
            RegisterMultiInstance<ICustomAssetInfoFieldValidatorRegistry, CustomAssetInfoFieldValidatorRegistry>();
            RegisterMultiInstance<ICustomAssetInfoFieldRequiredValidator, CustomAssetInfoFieldRequiredValidator>();
            RegisterMultiInstance<ICustomAssetInfoFieldDateValidator, CustomAssetInfoFieldDateValidator>();
            RegisterMultiInstance<ICustomAssetInfoMinimumDate, CustomAssetInfoMinimumDate>();
            RegisterMultiInstance<IElectronicGuideNumbersRepository, ElectronicGuideNumbersRepository>();
            RegisterMultiInstance<ISafeAssetSpecification, SafeAssetSpecification>();
            RegisterMultiInstance<IActionRequiresTruckLoadRecord, ActionRequiresTruckLoadRecord>();
            RegisterMultiInstance<IUseStateRepository, UseStateRepository>();
            RegisterMultiInstance<ICustomInfoRepository, CustomInfoRepository>();
            RegisterMultiInstance<ILocationRepository, LocationRepository>();
            RegisterMultiInstance<IAssetRepository, AssetRepository>();
            RegisterMultiInstance<IHolderRepository, HolderRepository>();
            RegisterMultiInstance<IProductCodeRepository, ProductCodeRepository>();
            RegisterMultiInstance<IHardGoodProductCodeRepository, HardGoodProductCodeRepository>();
            RegisterMultiInstance<IServiceProductCodeRepository, ServiceProductCodeRepository>();
            RegisterMultiInstance<IOwnershipRepository, OwnershipRepository>();
            RegisterMultiInstance<ITripProductPriceRepository, TripProductPriceRepository>();
            RegisterMultiInstance<IWorkingPressureResolver, WorkingPressureResolver>();
            RegisterMultiInstance<IUnitOfMeasureConverterService, UnitOfMeasureConverterService>();
            RegisterMultiInstance<IValidCustomAssetInfoValuesSpecification, ValidCustomAssetInfoValuesSpecification>();
            RegisterMultiInstance<IConfigRepository, ConfigRepository>();
            // Because DataCache is multi-instance, separate consumers each get their own cache
            // instead of sharing one through the container.
            RegisterMultiInstance<IDataCache, DataCache>();
            RegisterMultiInstance<IAllTypesProductCodeRepositoryFacade, AllTypesProductCodeRepositoryFacade>();
            RegisterMultiInstance<IDeliveryLineItemMatchingService, DeliveryLineItemMatchingService>();
            RegisterMultiInstance<IElectronicGuideNumberTypeRepository, ElectronicGuideNumberTypeRepository>();
            RegisterMultiInstance<IReceiptLogoRepository, ReceiptLogoRepository>();
            RegisterMultiInstance<IOrderRepository, OrderRepository>();
            RegisterMultiInstance<IMaintenanceOrderRepository, MaintenanceOrderRepository>();
            RegisterMultiInstance<IAssetFamilyRepository, AssetFamilyRepository>();
            RegisterMultiInstance<IOrderItemOwnerFlagRepository, OrderItemOwnerFlagRepository>();
            RegisterMultiInstance<IBarcodeUnusedValidator, BarcodeUnusedValidator>();
            RegisterMultiInstance<ISubActionCustomAssetInfoTypeRepository, SubActionCustomAssetInfoTypeRepository>();
            RegisterMultiInstance<IUnitOfMeasureRepository, UnitOfMeasureRepository>();
            RegisterMultiInstance<IMeasurementCollector, MeasurementCollector>();
            RegisterMultiInstance<IFullProductCodeAssignmentServiceFactory, FullProductCodeAssignmentServiceFactory>();
            RegisterMultiInstance<ITruckManifestTemplateOverrideRepository, TruckManifestTemplateOverrideRepository>();
            RegisterMultiInstance<IDatabaseSyncService, DatabaseSyncService>();
            RegisterMultiInstance<ICustomersService, CustomersService>();
            RegisterMultiInstance<IScannedItemSpecificationFactory, ScannedItemSpecificationFactory>();
            RegisterMultiInstance<ICompoundScanValidator, CompoundScanValidator>();

            // These tag and track-number specifications and repositories are singletons, built
            // once on first resolve and then reused.
            RegisterSingleton<ITemporaryTagSpecification, TemporaryTagSpecification>();
            RegisterSingleton<IValidTemporaryTagForActionSpecification, ValidTemporaryTagForActionSpecification>();
            RegisterSingleton<IRejectPermanentBarcodeSpecification, RejectPermanentBarcodeSpecification>();
            RegisterSingleton<IRequireCustomerOwnedTempTagSpecification, RequireCustomerOwnedTempTagSpecification>();
            RegisterSingleton<IVoiceEntryMappingRepository, VoiceEntryMappingRepository>();
            RegisterSingleton<IRangedTrackNumRuleRepository, RangedTrackNumRuleRepository>();
            RegisterSingleton<ITemporaryTagRangeRepository, TemporaryTagRangeRepository>();
            RegisterSingleton<IRangedTrackNumCountryCodeRepository, RangedTrackNumCountryCodeRepository>();
            RegisterSingleton<IRangedTrackNumIssuerCodeRepository, RangedTrackNumIssuerCodeRepository>();
            // RangedTrackNumValidator is the one multi-instance type in this group, so each
            // resolve builds a new validator.
            RegisterMultiInstance<IRangedTrackNumValidator, RangedTrackNumValidator>();
        }
    }
}
