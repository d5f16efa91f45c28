/*
 * Decides from stored rules whether a serial number must be collected for an asset type and
 * ownership pair.
 */
using TelviNix.Mobile.Data.Tables;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Data.Repositories
{
    public class CollectSerialNumberRuleRepository
    {
        private readonly IDatabaseManager databaseManager;

        public CollectSerialNumberRuleRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public bool IsSerialNumberRequiredFor(int assetTypeId, int ownershipId)
        {
            using (var connection = databaseManager.ConnectionFor<CollectCrossRefRuleTable>())
            {
                // A stored value of -1 acts as a wildcard for either field. The result is the
                // negation of None over the matching rules, so a rule such as (-1, 4) makes every
                // asset type with ownership 4 require a serial number.
                return !connection.Table<CollectCrossRefRuleTable>().
                    Where(rule => (rule.AssetTypeId == assetTypeId || rule.AssetTypeId == -1) &&
                    (rule.OwnershipId == ownershipId || rule.OwnershipId == -1)).ToList().None();
            }
        }
    }
}
