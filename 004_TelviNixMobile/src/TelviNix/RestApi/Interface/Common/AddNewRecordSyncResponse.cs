/*
 * A record sync response that also carries an asset query result.
 */
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.RestApi.Interface.Common
{
    public class AddNewRecordSyncResponse : RecordSyncResponse
    {
        public AssetQueryResult Assets { get; set; }
    }
}
