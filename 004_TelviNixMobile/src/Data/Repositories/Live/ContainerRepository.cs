/*
 * Looks up containers in the Live database by the asset that represents them and builds a full
 * Container model. GetByAssetId first reads the Containers row. It then asks the two injected
 * repositories for the container's assets and not-scanned assets, keyed by the container's own Id
 * rather than by the asset id.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
	public class ContainerRepository : BaseRepository<ContainerTable, Container>
	{
		private readonly ContainerAssetRepository containerAssetRepository;
		private readonly ContainerNonHolderNSAssetRepository containerNonHolderNsAssetRepository;

		public ContainerRepository(IDatabaseManager databaseManager,
			ContainerAssetRepository containerAssetRepository,
			ContainerNonHolderNSAssetRepository containerNonHolderNsAssetRepository
		) : base(DatabaseType.Live, databaseManager)
		{
			this.containerAssetRepository = containerAssetRepository;
			this.containerNonHolderNsAssetRepository = containerNonHolderNsAssetRepository;
		}

		/// <summary>
		/// Counts the Containers rows for the asset. Any count above zero, duplicates included,
		/// gives true.
		/// </summary>
		public bool IsAssetAContainer(int assetId)
		{
			var query = @"select
                                        count(1)
                                   from Containers c
                                   where c.AssetId = ?";

			var result = ExecuteScalar<int>(query, assetId);
			return result > 0;
		}

		public Container? GetByAssetId(int assetId)
		{
			var query = @"select
                                        Id,
                                        AssetId
                                   from Containers c
                                   where c.AssetId = ?";

			// When no row matches, this returns null and the two child lists are never queried.
			var result = QueryFirstItemAsModel(query, assetId);
			if (result is not null)
			{
				result.ContainerAssets = containerAssetRepository.GetAssetsInContainer(result.Id).ToList();
				result.ContainerNotScannedAssets = containerNonHolderNsAssetRepository.GetNSAssetsInContainer(result.Id).ToList();
			}

			return result;
		}

		/// <summary>
		/// Flags every ContainerAssets row for the asset as removed instead of deleting it,
		/// whichever container the row belongs to. With no matching row, nothing changes.
		/// </summary>
		public void MarkAssetAsRemovedFromContainer(int assetId)
		{
			var query = @"update ContainerAssets
                                   set IsRemoved = 1
                                   where AssetId = ?";

			Execute(query, assetId);
		}

		/// <summary>
		/// Only Id and AssetId come from the row. GetByAssetId fills the asset lists afterwards.
		/// </summary>
		protected override Container ConvertToModel(ContainerTable table) => new Container
		{
			AssetId = table.AssetId,
			Id = table.Id,
		};
	}
}
