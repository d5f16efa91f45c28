/*
 * Looks up bulk tanks by asset id, track number or serial number in the live table, and falls back
 * to NewBulkTanksRepository for the last two. Each row is enriched with its product code and
 * capacity unit through the injected repositories.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class BulkTanksRepository : BaseRepository<BulkTanksTable, BulkTank>
    {
        private readonly ProductCodeRepository productCodeRepository;
        private readonly Reference.UnitOfMeasureRepository unitOfMeasureRepository;
        /// <summary>
        /// Consulted only when the live table has no row for the given track or serial number.
        /// </summary>
        private readonly NewBulkTanksRepository newBulkTanksRepository;

        public BulkTanksRepository(
            IDatabaseManager databaseManager,
            ProductCodeRepository productCodeRepository,
            Reference.UnitOfMeasureRepository unitOfMeasureRepository,
            NewBulkTanksRepository newBulkTanksRepository)
            : base(DatabaseType.Live, databaseManager)
        {
            this.productCodeRepository = productCodeRepository;
            this.unitOfMeasureRepository = unitOfMeasureRepository;
            this.newBulkTanksRepository = newBulkTanksRepository;
        }

        /// <summary>
        /// Matches on the AssetId column and has no fallback to newBulkTanksRepository.
        /// </summary>
        public BulkTank GetByAssetId(int assetId)
        {
            return GetSingleItemAsModel(bt => bt.AssetId == assetId);
        }

        /// <summary>
        /// The live table wins; the other repository is queried only when the first lookup returns
        /// null.
        /// </summary>
        public BulkTank? GetByTrackNum(string scrubbedTrackNum)
        {
            return GetFirstItemAsModel(bt => bt.TrackNum == scrubbedTrackNum) ?? newBulkTanksRepository.GetByTrackNum(scrubbedTrackNum);
        }

        public BulkTank? GetBySerialNumber(string scrubbedSerialNumber)
        {
            // Same fallback as GetByTrackNum, keyed on CrossRef.
            return GetFirstItemAsModel(bt => bt.CrossRef == scrubbedSerialNumber) ?? newBulkTanksRepository.GetBySerialNumber(scrubbedSerialNumber);
        }

        /// <summary>
        /// Every converted row can run up to two more queries, one for the product code and one for
        /// the unit of measure.
        /// </summary>
        protected override BulkTank ConvertToModel(BulkTanksTable table)
        {
            // When the product code id is null, the code is left null and no lookup runs.
            ProductCode? productCode = table.ProductCodeId.HasValue
                ? productCodeRepository.Get(table.ProductCodeId.Value)
                : null;
            // Resolves the unit for MaxCapacity only when a unit id is stored.
            UnitOfMeasure? uom = table.MaxCapacityUnitOfMeasure.HasValue
                ? unitOfMeasureRepository.Get(table.MaxCapacityUnitOfMeasure.Value)
                : null;

            return new BulkTank
            {
                Id = table.Id,
                AssetId = table.AssetId,
                TrackNum = table.TrackNum,
                CrossRef = table.CrossRef,
                HolderStr = table.HolderStr,
                MaxCapacity = table.MaxCapacity,
                MaxCapacityUnitOfMeasure = uom,
                ProductCode = productCode
            };
        }
    }
}
