/*
 * Checks whether a track number is on record for given actions, or for one action and its
 * sub-actions.
 */
namespace TelviNix.Mobile.Infrastructure;

public interface IActionRepository
{
    bool IsAssetOnRecordMatching(string trackNum, IEnumerable<int> actionIds);
    bool IsAssetOnRecordMatching(string trackNum, int actionId, int[] subActionIds);
}
