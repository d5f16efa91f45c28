/*
 * Holds one asset id, set through the constructor and still settable afterwards.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class AssetHistoryOptions : IControllerOptions
{
    public AssetHistoryOptions(int assetId)
    {
        AssetId = assetId;
    }

    public int AssetId { get; set; }
}
