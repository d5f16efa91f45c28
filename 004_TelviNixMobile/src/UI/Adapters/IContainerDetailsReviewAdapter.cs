namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Review step of a new container entered with key fields.
/// </summary>
public interface IContainerDetailsReviewAdapter : IBaseAssetDetailsReviewAdapter
{
}
