namespace TelviNix.RestApi.Interface.Common
{
    /// <summary>
    /// Reply to a record posted and saved at once, with the records created.
    /// </summary>
    public class RecordSyncResponse : RecordResponse
    {
    }
}
