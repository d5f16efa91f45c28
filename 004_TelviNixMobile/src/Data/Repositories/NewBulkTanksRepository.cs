/*
 * Stores newly created bulk tanks in a local table and finds them again by tracking number or
 * serial number. Each lookup scrubs its input with the tag-number or serial-number scrubber, then
 * compares it for exact equality against the stored column. Found rows are turned into BulkTank
 * models, with the product code and the maximum-capacity unit of measure loaded by id through the
 * injected repositories.
 */
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class NewBulkTanksRepository
    {
        private readonly IDatabaseManager databaseManager;
        private readonly AssetTypeRepository assetTypeRepository;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;

        public NewBulkTanksRepository(IDatabaseManager databaseManager, AssetTypeRepository assetTypeRepository, ProductCodeRepository productCodeRepository, UnitOfMeasureRepository unitOfMeasureRepository)
        {
            this.databaseManager = databaseManager;
            this.assetTypeRepository = assetTypeRepository;
            this.productCodeRepository = productCodeRepository;
            this.unitOfMeasureRepository = unitOfMeasureRepository;
        }

        public void Insert(BulkTank bulkTank)
        {
            using (var connection = databaseManager.ConnectionFor<NewBulkTanksTable>())
            {
                // The table row is built from the model by NewBulkTanksTable.From. Only that row
                // is written, not the related product code or unit records.
                connection.Insert(NewBulkTanksTable.From(bulkTank));
            }
        }

        public BulkTank GetByTrackNum(string trackNum)
        {
            trackNum = trackNum.ScrubAsTagNumber();

            using (var connection = databaseManager.ConnectionFor<NewBulkTanksTable>())
            {
                // FirstOrDefault returns the first row when several share the tracking number, and
                // null when none match, which ConvertToBulkTank passes through as null.
                var nbtt = connection.Table<NewBulkTanksTable>().FirstOrDefault(a => a.TrackNum == trackNum);
                return ConvertToBulkTank(nbtt);
            }
        }

        public BulkTank GetBySerialNumber(string serialNumber)
        {
            serialNumber = serialNumber.ScrubAsSerialNumber();

            using (var connection = databaseManager.ConnectionFor<NewBulkTanksTable>())
            {
                // The serial number is matched against the CrossRef column.
                var nbtt = connection.Table<NewBulkTanksTable>().FirstOrDefault(a => a.CrossRef == serialNumber);
                return ConvertToBulkTank(nbtt);
            }
        }

        private BulkTank ConvertToBulkTank(NewBulkTanksTable nbtt)
        {
            if (nbtt == null) return null;

            // Both ids are nullable. A related record is fetched only when its id is present, so a
            // tank without them gets null ProductCode or MaxCapacityUnitOfMeasure.
            var productCode = nbtt.ProductCodeId.HasValue ? productCodeRepository.Get(nbtt.ProductCodeId.Value) : null;
            var maxCapacity = nbtt.MaxCapacityUnitOfMeasure.HasValue ? unitOfMeasureRepository.GetById(nbtt.MaxCapacityUnitOfMeasure.Value) : null;

            return new BulkTank
            {
                TrackNum = nbtt.TrackNum,
                CrossRef = nbtt.CrossRef,
                HolderStr = nbtt.HolderStr,
                MaxCapacity = nbtt.MaxCapacity,
                MaxCapacityUnitOfMeasure = maxCapacity,
                ProductCode = productCode
            };
        }
    }
}
