/*
 * Answers whether an identifier is listed in the live BlockedAssets table.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class BlockedAssetsRepository : BaseRepository, IBlockedAssetsRepository
    {
        public BlockedAssetsRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Counts the rows whose AssetIdentity equals the identifier, matched exactly and bound as
        /// an argument, and returns true for one or more.
        /// </summary>
        public bool ContainsAssetWith(string identifier)
        {
            return ExecuteScalar<int>("select count(1) from BlockedAssets ba where ba.AssetIdentity = ?", identifier) > 0;
        }
    }
}
