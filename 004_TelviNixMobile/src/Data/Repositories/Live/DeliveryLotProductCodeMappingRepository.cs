using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    /// <summary>
    /// The lot to product code mappings stored for a trip.
    /// </summary>
    public class DeliveryLotProductCodeMappingRepository : BaseRepository<DeliveryLotProductCodeMappingsTable, DeliveryLotProductCodeMapping>
    {
        public DeliveryLotProductCodeMappingRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        public IEnumerable<DeliveryLotProductCodeMapping> GetByTripLotNumber(string tripNumber, string lotNumber)
        {
            return GetListAsModels(m => m.TripNumber == tripNumber && m.LotNumber == lotNumber);
        }

        /// <summary>
        /// A mapping matches when it names either given id; with neither id every mapping of the lot
        /// matches.
        /// </summary>
        public IEnumerable<DeliveryLotProductCodeMapping> GetByTripLotNumberProductCode(string tripNumber, string lotNumber, int? productCodeId, int? hardGoodProductCodeId)
        {
            return GetByTripLotNumber(tripNumber, lotNumber)
                .Where(m => (!productCodeId.HasValue && !hardGoodProductCodeId.HasValue)
                            || (productCodeId.HasValue && m.ProductCodeId == productCodeId)
                            || (hardGoodProductCodeId.HasValue && m.HardGoodProductCodeId == hardGoodProductCodeId))
                .ToList();
        }

        protected override DeliveryLotProductCodeMapping ConvertToModel(DeliveryLotProductCodeMappingsTable table)
        {
            return new DeliveryLotProductCodeMapping
            {
                Id = table.Id,
                TripNumber = table.TripNumber,
                LotNumber = table.LotNumber,
                ProductCodeId = table.ProductCodeId,
                HardGoodProductCodeId = table.HardGoodProductCodeId,
                MappingType = (DeliveryLotProductCodeMappingType)table.MappingType,
                CreateDate = table.CreateDate
            };
        }
    }
}
