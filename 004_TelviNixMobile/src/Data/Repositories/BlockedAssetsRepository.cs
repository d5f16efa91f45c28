/*
 * Answers whether an asset identifier appears on the blocked list kept in the local database.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Data.Repositories
{
    public class BlockedAssetsRepository : IBlockedAssetsRepository
    {
        private readonly IDatabaseManager databaseManager;

        public BlockedAssetsRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// The identifier must equal AssetIdentity exactly, because the comparison is a plain
        /// equality; the answer is true when one or more rows match.
        /// </summary>
        public bool ContainsAssetWith(string identifier)
        {
            var countQueryString = @"select count(1) from BlockedAssets ba where ba.AssetIdentity = ?";
            using (var connection = databaseManager.ConnectionFor<BlockedAssetsTable>())
            {
                var result = connection.ExecuteScalar<int>(countQueryString, identifier);
                return result > 0;
            }
        }
    }
}
