/*
 * Lists the container-asset links in the live database that are not marked removed for one
 * container.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class ContainerAssetRepository : BaseRepository<ContainerAssetTable, ContainerAsset>
    {
        public ContainerAssetRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Filters on IsRemoved = 0 and binds containerId to the only placeholder.
        /// </summary>
        public IEnumerable<ContainerAsset> GetAssetsInContainer(int containerId)
        {
            return QueryItemsAsModels(@"select
                                        Id,
                                        ContainerId,
                                        AssetId,
                                        IsRemoved
                                   from ContainerAssets ca
                                   where IsRemoved = 0
                                   and ca.ContainerId = ?", containerId);
        }

        /// <summary>
        /// A plain copy of the link's four columns.
        /// </summary>
        protected override ContainerAsset ConvertToModel(ContainerAssetTable table)
        {
            return new ContainerAsset
            {
                AssetId = table.AssetId,
                ContainerId = table.ContainerId,
                Id = table.Id,
                IsRemoved = table.IsRemoved
            };
        }
    }
}
