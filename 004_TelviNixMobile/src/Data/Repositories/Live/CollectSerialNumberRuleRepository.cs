/*
 * Evaluates CollectCrossRef rules from the live database for a pair of asset type and ownership.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class CollectSerialNumberRuleRepository : BaseRepository
    {
        public CollectSerialNumberRuleRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// A rule value of -1 matches any type or ownership. The method returns true only when no
        /// rule matches. For type 4 and ownership 2, a rule (4, -1) or (-1, 2) matches and yields
        /// false.
        /// </summary>
        public bool IsSerialNumberRequiredFor(int assetTypeId, int ownershipId)
        {
            return GetList<CollectCrossRefRuleTable>(rule =>
                (rule.AssetTypeId == assetTypeId || rule.AssetTypeId == -1) &&
                (rule.OwnershipId == ownershipId || rule.OwnershipId == -1))
                .None();
        }
    }
}
