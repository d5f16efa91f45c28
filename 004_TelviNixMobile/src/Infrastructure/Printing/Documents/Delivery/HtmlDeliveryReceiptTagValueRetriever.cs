/*
 * Adapts the delivery receipt tag value retriever for HTML output: it overrides only the asset
 * formatter and passes each constructor dependency unchanged to the base class.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Html;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.Delivery
{
    public class HtmlDeliveryReceiptTagValueRetriever : DeliveryReceiptTagValueRetriever
    {
        /// <summary>
        /// The initializer on this getter-only property creates one formatter per retriever, and
        /// every access returns that same instance.
        /// </summary>
        public override IAssetFormatter AssetFormatter { get; } = new HtmlAssetFormatter();

        /// <summary>
        /// Arguments go to the base constructor in the order received.
        /// </summary>
        public HtmlDeliveryReceiptTagValueRetriever(IPreferencesManager preferencesManager, DeliveriesService deliveriesService, ILocationRepository locationRepository, IUnitOfMeasureConverterService unitOfMeasureConverterService, IEventTracker eventTracker, ICustomInfoRepository customInfoRepository, IDeviceConfigManager deviceConfigManager, CommonTagValueSource<BaseDeliveryAction> commonTagValueSource) :
            base(preferencesManager, deliveriesService, locationRepository, unitOfMeasureConverterService, eventTracker, customInfoRepository, deviceConfigManager, commonTagValueSource)
        {
        }
    }
}
