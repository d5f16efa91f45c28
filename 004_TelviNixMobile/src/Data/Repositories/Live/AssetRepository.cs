using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetRepository : BaseRepository<AssetTable, Asset>, IAssetRepository
    {
        /// <summary>
        /// Used by ConvertToModel for each row it converts: the first to decide IsContainer when
        /// the caller does not say, and the second to resolve the volume unit.
        /// </summary>
        private readonly ContainerRepository containerRepository;
        private readonly Reference.UnitOfMeasureRepository unitOfMeasureRepository;

        /// <summary>
        /// Takes the live database plus the container repository and the reference unit-of-measure
        /// repository, which supply data that the asset rows do not hold themselves.
        /// </summary>
        public AssetRepository(
            IDatabaseManager databaseManager,
            ContainerRepository containerRepository,
            Reference.UnitOfMeasureRepository unitOfMeasureRepository)
            : base(DatabaseType.Live, databaseManager)
        {
            this.containerRepository = containerRepository;
            this.unitOfMeasureRepository = unitOfMeasureRepository;
        }

        /// <summary>
        /// First asset whose TrackNum equals the scrubbed value, or null.
        /// </summary>
        public Asset? GetByTrackNum(string scrubbedTrackNum)
        {
            return GetFirstItemAsModel(a => a.TrackNum == scrubbedTrackNum);
        }

        public Asset? GetBySerialNumber(string scrubbedSerialNumber)
        {
            // The serial number is stored in the CrossRef column.
            return GetFirstItemAsModel(a => a.CrossRef == scrubbedSerialNumber);
        }

        public Asset? GetById(int assetId)
        {
            return GetFirstItemAsModel(a => a.Id == assetId);
        }

        /// <summary>
        /// Joins ContainerAssets to Assets for one container and returns every joined row, whatever
        /// its IsRemoved flag.
        /// </summary>
        public List<Asset> GetContainerChildAssets(int containerId)
        {
            string query = @"Select * 
                        From ContainerAssets ca
                        Join Assets a on ca.AssetId = a.Id
                        Where ca.ContainerId = ?";

            // Rows are converted with isContainer set to false, so no container lookup runs for
            // each child.
            var list = QueryItemsUsingModel<Asset>(query, table => ConvertToModel(table, false), containerId);
            return list.ToList();
        }

        /// <summary>
        /// Passes null, so each asset converted this way costs one extra IsAssetAContainer query.
        /// </summary>
        protected override Asset ConvertToModel(AssetTable table)
        {
            return ConvertToModel(table, null);
        }

        protected Asset ConvertToModel(AssetTable table, bool? isContainer)
        {
            // ExpDate is parsed with DateTime.Parse and stays null when empty. Status is a direct
            // cast of the stored number. Volume becomes a Measurement only when it is above zero,
            // so a null or zero volume gives null. A volume of 2.5 with no unit id gives a
            // Measurement of 2.5 with a null UnitOfMeasure, while a unit id triggers a reference
            // lookup.
            var model = new Asset
            {
                Id = table.Id,
                HolderStr = table.HolderStr,
                HolderId = table.HolderId,
                ProductCodeId = table.ProductCodeId,
                SerialNumber = table.CrossRef,
                TrackNum = table.TrackNum,
                OrderItemOwnerFlagId = table.OrderItemOwnerFlagId,
                LocationId = table.LocationId,
                OwnershipId = table.OwnershipId,
                OwnerHolderId = table.OwnerHolderId,
                UseStateId = table.UseStateId,
                LotNumber = table.LotNumber,
                ExpDate = table.ExpDate.HasValue() ? DateTime.Parse(table.ExpDate) : null,
                IsContainer = isContainer ?? containerRepository.IsAssetAContainer(table.Id),
                Status = (AssetStatus)table.Status,
                PickedAsEmpty = table.PickedAsEmpty,
                Volume = table.Volume > 0
                    ? new Measurement()
                    {
                        Value = table.Volume.Value,
                        UnitOfMeasure = table.VolumeUnitOfMeasureId is null
                        ? null
                        : unitOfMeasureRepository.Get(table.VolumeUnitOfMeasureId.Value)
                    }
                    : null,
                PackQuantity = table.PackQuantity,
                BundleQuantity = table.BundleQuantity,
                HasTruckLoadRecord = table.HasTruckLoadRecord
            };

            return model;
        }
    }
}
