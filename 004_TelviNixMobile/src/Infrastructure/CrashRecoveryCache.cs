/*
 * File cache of unfinished actions, created through FileCache with the names "CrashRecovery" and
 * "crashrecovery".
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public class CrashRecoveryCache : FileCache<UnfinishedAction>
    {
        public CrashRecoveryCache() : base("CrashRecovery", "crashrecovery")
        {
        }
    }
}
