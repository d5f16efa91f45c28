/*
 * Turns an action's sub-actions into selectable options: one for each standalone sub-action, plus
 * one for each group, which holds its members as child options. Each option counts how many of the
 * action's assets the custom asset info rules flag for it. It reads selection state from the
 * current action on every access, so display text such as the flagged-but-not-selected note
 * follows the user's picks. Sub-actions are matched by Id, and groups compare equal by Id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    public static class EnumerableOfSubActionsExtensions
    {
        /// <summary>
        /// Group options come first, then standalone ones. Sub-actions A and C in group G and B
        /// with no group give G (children A, C), then B. GroupBy uses SubActionGroup's Id equality,
        /// so separate group objects with the same Id merge into one option. The result is lazy, so
        /// each enumeration builds new option objects.
        /// </summary>
        public static IEnumerable<SubActionOption> ToSubActionOptions(this IEnumerable<SubAction> subActions, BaseAction action)
        {
            var subActionsArray = subActions.ToArray();
            var groupOptions = subActionsArray.Where(sa => sa.SubActionGroup != null).GroupBy(sa => sa.SubActionGroup).Select(group => SubActionOption.CreateFrom(group.Key, group.ToArray(), action));
            var singleOptions = subActionsArray.Where(sa => sa.SubActionGroup == null).Select(sa => SubActionOption.CreateFrom(sa, action));
            return groupOptions.Concat(singleOptions);
        }

        /// <summary>
        /// Examines provided sub actions and determines if any of them are included in this option
        /// </summary>
        /// <param name="subActions">The collection to search</param>
        /// <param name="subActionOption">The option to search for</param>
        /// <returns>True if this option is represented in the collection of sub actions</returns>
        public static bool IncludesOption(this IEnumerable<SubAction> subActions, SubActionOption subActionOption) => subActions?.Any(sa => subActionOption.SubActions.Any(option => option?.Id == sa.Id)) ?? false;

        /// <summary>
        /// Examines provided sub actions and removes all entries which match this option
        /// </summary>
        /// <param name="subActions">The collection to search</param>
        /// <param name="subActionOption">The option to remove</param>
        public static void RemoveOption(this List<SubAction> subActions, SubActionOption subActionOption) => subActions.RemoveAll(sa => subActionOption.SubActions.Any(osa => osa?.Id == sa.Id));
    }

    public class SubActionCustomAssetInfoType
    {
        public int Id { get; set; }
        public int SubActionId { get; set; }
        public string SubActionName { get; set; }
        public int CustomAssetInfoTypeId { get; set; }
        public string CustomAssetInfoTypeName { get; set; }
        public bool AppliesToAllAssets { get; set; }
    }

    /// <summary>
    /// Identity is the Id alone and the Name is ignored, so equal groups also hash alike, which the
    /// grouping in ToSubActionOptions relies on.
    /// </summary>
    public class SubActionGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }

        private bool Equals(SubActionGroup other) => Id == other.Id;

        public override int GetHashCode() => Id.GetHashCode();

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is SubActionGroup other && Equals(other);
        }
    }

    public class SubActionOption
    {
        /// <summary>
        /// JsonProperty makes Json.NET include these private fields when it serializes an option.
        /// </summary>
        [JsonProperty]
        private readonly SubActionGroup subActionGroup;
        [JsonProperty]
        private readonly int flaggedAssetQuantity;
        [JsonProperty]
        private readonly int totalAssetQuantity;

        /// <summary>
        /// The factories set either subAction or subActionGroup, never both; a null childOptions
        /// becomes an empty list, so ChildOptions is never null.
        /// </summary>
        public SubActionOption(SubAction subAction, SubActionGroup subActionGroup, List<SubActionOption> childOptions, int flaggedAssetQuantity, int totalAssetQuantity)
        {
            this.flaggedAssetQuantity = flaggedAssetQuantity;
            this.subActionGroup = subActionGroup;
            this.totalAssetQuantity = totalAssetQuantity;
            ChildOptions = childOptions ?? new List<SubActionOption>();
            SubAction = subAction;
        }

        public List<SubActionOption> ChildOptions { get; }
        public SubAction SubAction { get; }
        
        public bool IsSubActionGroup => subActionGroup != null;
        public string Name => subActionGroup?.Name ?? SubAction.Name;
        /// <summary>
        /// Any option with children sorts before every single option, because int.MinValue is below
        /// any SortOrder.
        /// </summary>
        public int SortOrder => ChildOptions.HasItems() ? int.MinValue : SubAction.SortOrder;
        [JsonIgnore]
        public string ChildOptionSelectionDetails => GetChildOptionGroupDetails();
        /// <summary>
        /// Reads the global current action, so the value changes as selections change and is not
        /// stored. Sub-actions are compared by id, as the selections may be other copies of them.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected => AppData.CurrentAction.SelectedSubActions.IncludesOption(this);
        /// <summary>
        /// A group yields its children's sub-actions and a single option yields only its own, so
        /// the Id lookups treat both alike.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<SubAction> SubActions 
        => ChildOptions.Any() 
            ? ChildOptions.Select(option => option.SubAction) 
            : new [] { SubAction };

        /// <summary>
        /// Matches by Id, so a different instance of the same sub-action still counts as contained.
        /// </summary>
        public bool Contains(SubAction otherSubAction) => SubActions.Any(sa => sa.Id == otherSubAction.Id);
        
        /// <summary>
        /// Only groups get details. With 3 children, 1 selected, and 2 unselected children that
        /// have flagged assets, this returns the "1 of 3" count line and then a "2 of 3" flagged
        /// line, joined by CRLF.
        /// </summary>
        private string GetChildOptionGroupDetails()
        {
            if (!IsSubActionGroup)
                return null;

            var selectedCount = ChildOptions.Count(option => option.IsSelected);
            var optionCount = ChildOptions.Count();
            var selectedCountDisplayString = LocalizableStrings.GroupedSubActionCountDetail.FormatUsing(selectedCount.ToCultureString(), optionCount.ToCultureString());
            var flaggedNotSelectedCount = ChildOptions.Count(option => option.HasFlaggedAssetsThatAreNotSelected);
            // If no unselected child has flagged assets, only the count line is shown.
            if (flaggedNotSelectedCount <= 0)
                return selectedCountDisplayString;

            var flaggedNotSelectedString = LocalizableStrings.ChildActionsFlaggedButNotSelectedX0.FormatUsing(flaggedNotSelectedCount.ToCultureString(), ChildOptions.Count.ToCultureString());
            return selectedCountDisplayString + "\r\n" + flaggedNotSelectedString;
        }

        [JsonIgnore]
        public string FlaggedAssetQuantityString
        {
            get
            {
                // Groups report their flag state through ChildOptionSelectionDetails, not here.
                if (IsSubActionGroup)
                    return null;

                // With 4 of 10 assets flagged and the option not selected, the note shows 4 and
                // 10; once the option is selected, or if no asset is flagged, it returns null.
                return !IsSelected && flaggedAssetQuantity > 0 
                    ? LocalizableStrings.AssetsFlaggedForSubActionNoteX0X1.FormatUsing(flaggedAssetQuantity.ToCultureString(), totalAssetQuantity.ToCultureString())
                    : null;
            }
        }
        private bool HasFlaggedAssetsThatAreNotSelected => IsNotSelected && flaggedAssetQuantity > 0;
        private bool IsNotSelected => !IsSelected;

        public static SubActionOption CreateFrom(SubAction subAction, BaseAction action)
        {
            // Collects the custom info type ids that the action's rules tie to this sub-action. It
            // then counts the assets with a true value for any of those types, against a total
            // that includes every asset on the action.
            var qualifyingTypeIds = action.CustomAssetInfoTypeSubActionRulesForAction.Where(rule => rule.SubActionId == subAction.Id).Select(rule => rule.CustomAssetInfoTypeId).ToArray();
            var totalAssetCount = action.Assets.Count();
            var flaggedAssetCount = action.Assets.Count(ae => ae.HasTrueValueForAny(qualifyingTypeIds));
            return new SubActionOption(subAction, null, null, flaggedAssetCount, totalAssetCount);
        }

        /// <summary>
        /// The group's flagged count uses the rules for all of its children together, so an asset
        /// flagged for two children is counted once.
        /// </summary>
        public static SubActionOption CreateFrom(SubActionGroup subActionGroup, SubAction[] childSubActions, BaseAction action)
        {
            var children = childSubActions.Select(sa => CreateFrom(sa, action)).ToList();
            var qualifyingTypeIds = action.CustomAssetInfoTypeSubActionRulesForAction.Where(rule => childSubActions.Any(sa => sa.Id == rule.SubActionId)).Select(rule => rule.CustomAssetInfoTypeId).ToArray();
            var totalAssetCount = action.Assets.Count();
            var flaggedAssetCount = action.Assets.Count(ae => ae.HasTrueValueForAny(qualifyingTypeIds));
            return new SubActionOption(null, subActionGroup, children, flaggedAssetCount, totalAssetCount);
        }
    }
}
