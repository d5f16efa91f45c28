/*
 * A message whose only content is the DatabaseSyncOptions for a database sync.
 */
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Infrastructure.Messages
{
    public class DatabaseSyncMessage : IMessage
    {
        public DatabaseSyncOptions Options { get; set; }
    }
}
