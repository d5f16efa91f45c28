/*
 * Loads bulk tanks by asset id, tag number or serial number and builds BulkTank models that carry
 * their product code and capacity unit, fetched through the other repositories. Tag and serial
 * lookups that miss the BulkTanks table fall back to NewBulkTanksRepository, which gets the
 * already scrubbed value.
 */
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class BulkTanksRepository
    {
        private readonly IDatabaseManager databaseManager;
        private readonly AssetTypeRepository assetTypeRepository;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;
        private readonly NewBulkTanksRepository newBulkTanksRepository;

        public BulkTanksRepository(IDatabaseManager databaseManager, AssetTypeRepository assetTypeRepository,
            ProductCodeRepository productCodeRepository, UnitOfMeasureRepository unitOfMeasureRepository,
            NewBulkTanksRepository newBulkTanksRepository)
        {
            this.databaseManager = databaseManager;
            this.assetTypeRepository = assetTypeRepository;
            this.productCodeRepository = productCodeRepository;
            this.unitOfMeasureRepository = unitOfMeasureRepository;
            this.newBulkTanksRepository = newBulkTanksRepository;
        }

        /// <summary>
        /// The connection is closed before conversion, because ConvertToBulkTank calls other
        /// repositories that open their own connections. SingleOrDefault throws if two rows share
        /// the asset id, and gives null when none has it.
        /// </summary>
        public BulkTank GetByAssetId(int assetId)
        {
            BulkTanksTable bulkTanksTable;
            using (var connection = databaseManager.ConnectionFor<BulkTanksTable>())
            {
                bulkTanksTable = connection.Table<BulkTanksTable>().SingleOrDefault(bt => bt.AssetId == assetId);
            }

            return ConvertToBulkTank(bulkTanksTable);
        }

        public BulkTank GetByTrackNum(string trackNum)
        {
            trackNum = trackNum.ScrubAsTagNumber();
            using (var connection = databaseManager.ConnectionFor<BulkTanksTable>())
            {
                var bulkTanksTable = connection.Table<BulkTanksTable>().FirstOrDefault(a => a.TrackNum == trackNum);
                // A row found here takes precedence; only on a miss is the new bulk tanks store
                // asked, using the scrubbed tag.
                return bulkTanksTable != null ? ConvertToBulkTank(bulkTanksTable) : newBulkTanksRepository.GetByTrackNum(trackNum);
            }
        }

        public BulkTank GetBySerialNumber(string serialNumber)
        {
            serialNumber = serialNumber.ScrubAsSerialNumber();
            using (var connection = databaseManager.ConnectionFor<BulkTanksTable>())
            {
                // Serial numbers are matched against CrossRef after scrubbing, with the same
                // fallback as the tag lookup.
                var bulkTanksTable = connection.Table<BulkTanksTable>().FirstOrDefault(a => a.CrossRef == serialNumber);
                return bulkTanksTable != null ? ConvertToBulkTank(bulkTanksTable) : newBulkTanksRepository.GetBySerialNumber(serialNumber);
            }
        }

        /// <summary>
        /// Returns null for a null row. The product code and unit of measure are each looked up
        /// only when their id column is set, otherwise they are left null. For example, a row with
        /// ProductCodeId 9 and no MaxCapacityUnitOfMeasure gets a product code but a null unit.
        /// </summary>
        private BulkTank ConvertToBulkTank(BulkTanksTable btt)
        {
            if (btt == null)
            {
                return null;
            }

            var productCode = btt.ProductCodeId.HasValue ? productCodeRepository.Get(btt.ProductCodeId.Value) : null;
            var unitOfMeasure = btt.MaxCapacityUnitOfMeasure.HasValue ? unitOfMeasureRepository.GetById(btt.MaxCapacityUnitOfMeasure.Value) : null;

            return new BulkTank
            {
                Id = btt.Id,
                AssetId = btt.AssetId,
                TrackNum = btt.TrackNum,
                CrossRef = btt.CrossRef,
                HolderStr = btt.HolderStr,
                MaxCapacity = btt.MaxCapacity,
                MaxCapacityUnitOfMeasure = unitOfMeasure,
                ProductCode = productCode
            };
        }
    }
}
