/*
 * Searches racks through a data source and turns each listed or scanned rack into a SearchItem
 * whose secondary line shows its maximum pressure with the rack's unit of measure.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class RackSearchController : SearchController<Rack>
    {
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;

        public RackSearchController()
        {
            // Resolved once here and used for a unit lookup each time a rack is converted.
            unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
            DataSource = new RackSearchDataSource();
        }

        public override string ScanViewTitle => LocalizableStrings.ViewTitleScanRack;

        public override ScanItemType ScanItemType => ScanItemType.Rack;

        public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
        {
            return results.Cast<Rack>().Select(ConvertToSearchItem).ToList();
        }

        public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
        {
            // A scanned item that is not a Rack yields null here, and the overload then returns
            // null for it.
            var rack = scannedItem.Item as Rack;
            return ConvertToSearchItem(rack);
        }

        protected override SearchItem ConvertToSearchItem(Rack rack)
        {
            if (rack == null)
            {
                return null;
            }

            // A rack with no UnitOfMeasureId skips the lookup, so the pressure text gets a null
            // unit name. The secondary text always has exactly this one line.
            var uom = rack.UnitOfMeasureId == null ? null : unitOfMeasureRepository.Get(rack.UnitOfMeasureId.Value);
            var searchSecondaryText = new List<string>
            {
                LocalizableStrings.MaxPressure.FormatUsing(rack.MaxPressure.ToCultureString(), uom?.ItemDisplayName)
            };

            return new SearchItem
            {
                DisplayText = rack.Name,
                SecondaryText = searchSecondaryText,
                TId = rack.Id,
                RawObject = rack
            };
        }
    }
}
