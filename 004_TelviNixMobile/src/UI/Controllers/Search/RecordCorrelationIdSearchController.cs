/*
 * Searches the record correlation ids of one RecordCorrelationType, which is kept to pick the data
 * source, the scan title and the no-match text. Any scanned tag value is accepted and turned into
 * a new RecordCorrelation, and every unknown value passes validation.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.DataSources;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class RecordCorrelationIdSearchController : SearchController<RecordCorrelation>
    {
        private readonly RecordCorrelationType recordCorrelationType;

        public RecordCorrelationIdSearchController(RecordCorrelationType recordCorrelationType)
        {
            this.recordCorrelationType = recordCorrelationType;
            DataSource = new RecordCorrelationIdSearchDataSource(recordCorrelationType);
        }

        public override string ScanViewTitle => recordCorrelationType.ScanViewTitle();

        public override ScanItemType ScanItemType => ScanItemType.Any;

        public override List<SearchItem> ConvertToSearchItems(IEnumerable<object> results)
        {
            return results.Cast<RecordCorrelation>().Select(ConvertToSearchItem).ToList();
        }

        public override SearchItem ConvertToSearchItem(ScannedItem scannedItem)
        {
            // An empty or missing tag value yields no search item, before any RecordCorrelation is
            // built.
            string recordCorrelationId = scannedItem.TagValueOrDefault();
            if (!recordCorrelationId.HasValue())
            {
                return null;
            }

            // Only CorrelationId and type are set; Id keeps whatever default RecordCorrelation
            // gives it.
            var recordCorrelation = new RecordCorrelation {CorrelationId = recordCorrelationId, RecordCorrelationType = recordCorrelationType};
            return ConvertToSearchItem(recordCorrelation);
        }

        protected override SearchItem ConvertToSearchItem(RecordCorrelation recordCorrelation)
        {
            // Without a CorrelationId there is nothing to display or match, so null is returned.
            if (recordCorrelation == null || recordCorrelation.CorrelationId.DoesNotHaveValue())
            {
                return null;
            }

            var searchItem = new SearchItem
            {
                TId = recordCorrelation.Id,
                DisplayText = recordCorrelation.CorrelationId,
                MId = recordCorrelation.CorrelationId,
                RawObject = recordCorrelation
            };

            // Only items that SearchItem flags as unknown get a secondary line, which holds the
            // type's no-exact-match text for this id; others leave SecondaryText unset.
            if (searchItem.IsUnknownItem)
            {
                searchItem.SecondaryText = new List<string> {recordCorrelationType.NoExactMatchText(recordCorrelation.CorrelationId)};
            }

            return searchItem;
        }

        public override bool UnknownItemValidate(string value) => true;

        public override string InvalidUnknownItemMessage => string.Empty;
    }
}
