/*
 * Reads and updates locally stored containers and their contents using parameterised SQL over
 * connections from IDatabaseManager. GetByAssetId finds the container row for an asset, then calls
 * GetContainerAssetsFor and GetContainerNotScannedAssetsFor to attach its two child lists. Each
 * method opens its own connection in a using block and disposes it before returning.
 * MarkAssetAsRemovedFromContainer does a soft delete: it sets a flag that GetContainerAssetsFor
 * filters out, and it deletes no rows.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class ContainerRepository
    {
        private readonly IDatabaseManager databaseManager;

        public ContainerRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Returns true when at least one Containers row has this AssetId, judged by count(1) &gt;
        /// 0. An unknown asset gives a count of zero and so returns false.
        /// </summary>
        public bool IsAssetAContainer(int assetId)
        {
            using (var db = databaseManager.ConnectionFor<ContainerTable>())
            {
                return db.ExecuteScalar<int>(@"select   
                                        count(1) 
                                    from Containers c 
                                    Where c.AssetId = ?", assetId) > 0;
            }
        }

        /// <summary>
        /// Returns null when no container row matches. If several rows share the AssetId,
        /// FirstOrDefault keeps whichever row the query returns first.
        /// </summary>
        public Container GetByAssetId(int assetId)
        {
            Container container;

            using (var db = databaseManager.ConnectionFor<ContainerTable>())
            {
                container = db.Query<Container>(@"select
                                        Id,
                                        AssetId
                                    from Containers c
                                    where c.AssetId = ?", assetId).FirstOrDefault();
            }

            // Child lists are loaded only for a found container, after the first connection has
            // been disposed, and each load opens its own connection.
            if (container != null)
            {
                container.ContainerAssets = GetContainerAssetsFor(container.Id);
                container.ContainerNotScannedAssets = GetContainerNotScannedAssetsFor(container.Id);
            }

            return container;
        }

        /// <summary>
        /// Only rows with IsRemoved = 0 are returned, so assets flagged by
        /// MarkAssetAsRemovedFromContainer drop out of this list. An empty container gives an empty
        /// list, not null.
        /// </summary>
        public List<ContainerAsset> GetContainerAssetsFor(int containerId)
        {
            using (var db = databaseManager.ConnectionFor<ContainerAssetTable>())
            {
                return db.Query<ContainerAsset>(@"Select 
                                        Id, 
                                        ContainerId, 
                                        AssetId, 
                                        IsRemoved
                                    from ContainerAssets ca
                                    where IsRemoved = 0
                                    and ca.ContainerId = ?", containerId).ToList();
            }
        }

        /// <summary>
        /// These rows carry ProductCodeId with OriginalQuantity and DeliveredQuantity. All rows for
        /// the container are returned, because this table has no removal filter.
        /// </summary>
        public List<ContainerNonHolderNSAsset> GetContainerNotScannedAssetsFor(int containerId)
        {
            using (var db = databaseManager.ConnectionFor<ContainerNonHolderNSAssetTable>())
            {
                return db.Query<ContainerNonHolderNSAsset>(@"Select 
                                        Id, 
                                        ContainerId, 
                                        ProductCodeId, 
                                        OriginalQuantity,
                                        DeliveredQuantity
                                    from ContainerNonHolderNSAssets cns
                                    where cns.ContainerId = ?", containerId).ToList();
            }
        }

        /// <summary>
        /// The update matches on AssetId alone, so it flags the asset's rows in every container
        /// that holds it. An asset with no rows updates nothing and raises no error.
        /// </summary>
        public void MarkAssetAsRemovedFromContainer(int assetId)
        {
            using (var db = databaseManager.ConnectionFor<ContainerAssetTable>())
            {
                db.Execute(@"Update ContainerAssets
                                    Set IsRemoved = 1
                                    Where AssetId = ?", assetId);
            }
        }
    }
}
