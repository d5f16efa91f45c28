/*
 * Reads the not-scanned asset rows recorded for a container from the Live database and turns each
 * one into a ContainerNonHolderNSAsset model. ContainerRepository calls GetNSAssetsInContainer
 * when it loads a container by asset id.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
	public class ContainerNonHolderNSAssetRepository : BaseRepository<ContainerNonHolderNSAssetTable, ContainerNonHolderNSAsset>
	{
		public ContainerNonHolderNSAssetRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
		{
		}

		/// <summary>
		/// Returns every row whose ContainerId equals the argument, which is bound to the single ?
		/// placeholder. An unknown id gives an empty sequence.
		/// </summary>
		public IEnumerable<ContainerNonHolderNSAsset> GetNSAssetsInContainer(int containerId)
		{
			var query = @"select
                                        Id,
                                        ContainerId,
                                        ProductCodeId,
                                        OriginalQuantity,
                                        DeliveredQuantity
                                   from ContainerNonHolderNSAssets cns
                                   where cns.ContainerId = ?";

			return QueryItemsAsModels(query, containerId);
		}

		/// <summary>
		/// Copies the five selected columns one to one.
		/// </summary>
		protected override ContainerNonHolderNSAsset ConvertToModel(ContainerNonHolderNSAssetTable table) => new ContainerNonHolderNSAsset
		{
			ContainerId = table.ContainerId,
			Id = table.Id,
			DeliveredQuantity = table.DeliveredQuantity,
			OriginalQuantity = table.OriginalQuantity,
			ProductCodeId = table.ProductCodeId
		};
	}
}
