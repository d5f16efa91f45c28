/*
 * Checks whether any recorded action, drawn from the regular and deferred action caches together,
 * involves a given asset tracking number. Both overloads scan the combined action states and stop
 * at the first match. One overload accepts any action id from a set; the other needs one exact
 * action id plus a selected sub-action.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure;

public class ActionRepository : IActionRepository
{
    private readonly ActionCache actionCache;
    private readonly DeferredActionCache deferredActionCache;

    public ActionRepository(ActionCache actionCache, DeferredActionCache deferredActionCache)
    {
        this.actionCache = actionCache;
        this.deferredActionCache = deferredActionCache;
    }

    private Lazy<IEnumerable<ActionState>> CachedActions =>
        new Lazy<IEnumerable<ActionState>>(() => actionCache.Load().Concat(deferredActionCache.Load()));

    public bool IsAssetOnRecordMatching(string trackNum, IEnumerable<int> actionIds) =>
        CachedActions.Value.Any(state => Matches(state, trackNum, actionIds));

    private static bool Matches(ActionState actionState, string trackNum, IEnumerable<int> actionIds)
    {
        if (actionIds.None(ai => ai == actionState.MobileAction.TId))
            return false;
        return actionState.Assets.Any(ae => ae.TagValueOrDefault() == trackNum);
    }

    public bool IsAssetOnRecordMatching(string trackNum, int actionId, int[] subActionIds) =>
        CachedActions.Value.Any(state => Matches(state, trackNum, actionId, subActionIds));

    private static bool Matches(ActionState actionState, string trackNum, int actionId, int[] subActionIds)
    {
        // Checked first, so states of other actions are rejected before their sub-action data is
        // read.
        if (actionState.MobileAction.TId != actionId)
            return false;
        // A null or non-list value fails the pattern and counts as no match; selected sub-actions
        // {4, 7} with subActionIds [7] pass.
        if (!(actionState.DataObjects[ActionDataType.SelectedSubActions.Key] is List<SubAction> subActions) ||
            !subActions.Any(sa => subActionIds.Contains(sa.Id)))
            return false;
        return actionState.Assets.Any(ae => ae.TagValueOrDefault() == trackNum);
    }
}
