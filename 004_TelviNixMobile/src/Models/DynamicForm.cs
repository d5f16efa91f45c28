using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A configured form together with the form set rule that chose it: the rule's filters are
    /// comma-separated id lists, an empty filter matching any action. Two forms are equal when
    /// their ids are.
    /// </summary>
    public class DynamicForm
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Version { get; set; }
        public int FormSetRuleId { get; set; }
        public string ActionIdFilter { get; set; }
        public string AnalyteIdFilter { get; set; }
        public string AssetFamilyIdFilter { get; set; }
        public string AssetCatIdFilter { get; set; }
        public string AssetGroupIdFilter { get; set; }
        public string AssetTypeIdFilter { get; set; }
        public string HolderIdFilter { get; set; }
        public string LocationIdFilter { get; set; }
        public string OwnershipIdFilter { get; set; }
        public string SubActionIdFilter { get; set; }
        public string UseStateIdFilter { get; set; }
        public int SpecificityScore { get; set; }
        public DynamicFormDisplayCondition DisplayCondition { get; set; }
        public int Sequence { get; set; }

        /// <summary>
        /// Position among the dynamic form steps of the workflow, set on the device.
        /// </summary>
        [Ignore]
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Every filter must match: action id, sub-actions chosen, working location, the holder
        /// and asset family of the action, and the product code, ownership and use state of at
        /// least one entered asset. The analyte filter matches no action: no action here has an
        /// analyte.
        /// </summary>
        public bool IsValidFor(BaseAction action)
        {
            if (action == null)
            {
                return false;
            }

            var assets = action.Assets.ToList();
            var productCodes = assets.Select(a => a.ProductCode)
                .Concat(action.NotScannedAssets.Select(ns => ns.ProductCode))
                .Where(pc => pc != null)
                .ToList();

            return Matches(ActionIdFilter, new[] { action.ComputedActionId })
                   && Matches(SubActionIdFilter, action.ComputedSubActionIds)
                   && Matches(LocationIdFilter, IdsOf(action.WorkingLocationId))
                   && Matches(HolderIdFilter, IdsOf((action as IActionSupportsDocumentEmail)?.Holder?.TId))
                   && Matches(AssetFamilyIdFilter, IdsOf((action as IAssignsFullProductCodes)?.AssetFamily?.Id))
                   && Matches(AssetCatIdFilter, productCodes.Select(pc => pc.AssetCategoryId))
                   && Matches(AssetGroupIdFilter, productCodes.Select(pc => pc.AssetGroupId))
                   && Matches(AssetTypeIdFilter, productCodes.Select(pc => pc.AssetTypeId))
                   && Matches(OwnershipIdFilter, assets.Where(a => a.Ownership != null).Select(a => a.Ownership.Id))
                   && Matches(UseStateIdFilter, assets.Where(a => a.UseStateId.HasValue).Select(a => a.UseStateId.Value))
                   && Matches(AnalyteIdFilter, Enumerable.Empty<int>());
        }

        public bool IsNotValidFor(BaseAction action)
        {
            return !IsValidFor(action);
        }

        public override bool Equals(object obj)
        {
            return obj is DynamicForm other && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        private static bool Matches(string filter, IEnumerable<int> values)
        {
            if (filter.DoesNotHaveValue())
            {
                return true;
            }

            var filterIds = filter.ToSafeIntegerList(',').ToList();
            return filterIds.None() || values.Any(filterIds.Contains);
        }

        private static IEnumerable<int> IdsOf(int? id)
        {
            return id.HasValue ? new[] { id.Value } : Enumerable.Empty<int>();
        }
    }
}
