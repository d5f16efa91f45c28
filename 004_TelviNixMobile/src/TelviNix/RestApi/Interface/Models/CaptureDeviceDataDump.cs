using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Uploads the saved data of an action that could not be recovered, with the app versions that
    /// created and last saved it.
    /// </summary>
    [Route("/diagnostics/devicedatadump", "POST")]
    public class CaptureDeviceDataDump : IReturnVoid
    {
        public string CurrentAppVersion { get; set; }
        public string DataCreatedAppVersion { get; set; }
        public string DataUpdatedAppVersion { get; set; }
        public int DataVersion { get; set; }
        public string Payload { get; set; }
    }
}
