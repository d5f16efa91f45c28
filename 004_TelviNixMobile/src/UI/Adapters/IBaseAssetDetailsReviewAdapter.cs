/*
 * Base view for reviewing asset details, which adds an identifier review component to online asset
 * validation.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseAssetDetailsReviewAdapter : 
    IOnlineAssetValidationAdapter
{
    IReviewAssetIdentifiersComponentAdapter ReviewAssetIdentifiersComponent { get; }
}
