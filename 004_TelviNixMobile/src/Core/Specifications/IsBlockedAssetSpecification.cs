using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using static TelviNix.Mobile.Models.Constants.MobileActionId;
using static TelviNix.Mobile.Models.Constants.SubActionId;

namespace TelviNix.Mobile.Core.Specifications;

/// <summary>
/// Determines if an asset id has been stopped with an open complaint or is 
/// present in the offline blocked assets table
/// </summary>
public class IsBlockedAssetSpecification
{
    private const int ReconComplaintActionId = 49;

    private readonly IActionRepository actionRepository;
    private readonly IBlockedAssetsRepository blockedAssetsRepository;

    public IsBlockedAssetSpecification(IActionRepository actionRepository,
        IBlockedAssetsRepository blockedAssetsRepository)
    {
        this.actionRepository = actionRepository;
        this.blockedAssetsRepository = blockedAssetsRepository;
    }

    public bool IsSatisfiedBy(AssetEntry complaintAsset)
    {
        var tag = complaintAsset.TagValueOrDefault();

        //A closed complaint removes the stopping status 
        if (actionRepository.IsAssetOnRecordMatching(tag, ReconComplaintActionId, ClearComplaintSubActionIds))
        {
            return false;
        }

        if (actionRepository.IsAssetOnRecordMatching(tag, StoppedActionIds))
        {
            return true;
        }

        if (blockedAssetsRepository.ContainsAssetWith(tag))
        {
            return true;
        }

        return false;
    }
}
