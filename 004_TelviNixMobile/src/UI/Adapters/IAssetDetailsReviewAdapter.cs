namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Review step of a new asset; it can save and start the next asset at once.
/// </summary>
public interface IAssetDetailsReviewAdapter : IBaseAssetDetailsReviewAdapter, ISupportSaveAddMoreAdapter
{
}
