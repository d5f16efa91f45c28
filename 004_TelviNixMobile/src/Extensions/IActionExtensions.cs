using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Extensions
{
    public static class IActionExtensions
    {
        public static bool IsPersisted(this IAction action)
        {
            return action is IPersistedAction;
        }

        public static bool IsUnpersisted(this IAction action)
        {
            return action.IsPersisted() == false;
        }

        /// <summary>
        /// Keeps one asset entry per product code: an earlier entry with the same Id is replaced,
        /// not merged.
        /// </summary>
        public static void SetLotNumberQuantities(this IAction action, ProductCode productCode, List<LotNumberWithQuantity> lotNumberQuantities)
        {
            if (productCode is null || lotNumberQuantities.None())
            {
                return;
            }
            // Reads the stored list, edits it and writes it back, so changes only take effect
            // through SetActionData.
            List<ActionLotQuantities>? actionLotQuantities = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities)
                ?? new List<ActionLotQuantities>();
            var line = new ActionLotQuantities
            {
                ProductCode = productCode,
                LotAssetQuantities = lotNumberQuantities,
            };
            // Removes only asset lines, leaving hard-good lines under the same key.
            actionLotQuantities.RemoveAll(n => n.IsAsset && n.ProductCode!.Id == line.ProductCode.Id);
            actionLotQuantities.Add(line);
            action.SetActionData(ActionDataType.LotNumberQuantities, actionLotQuantities);
        }

        /// <summary>
        /// Hard-good version of the asset overload above; it stores decimal quantities.
        /// </summary>
        public static void SetLotNumberQuantities(this IAction action, HardGoodProductCode hardGoodProductCode, List<LotNumberWithDecimalQuantity> lotNumberQuantities)
        {
            if (hardGoodProductCode == null || lotNumberQuantities.None())
            {
                return;
            }
            List<ActionLotQuantities>? actionLotQuantities = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities)
                ?? new List<ActionLotQuantities>();
            var line = new ActionLotQuantities
            {
                HardGoodProductCode = hardGoodProductCode,
                LotHardGoodQuantities = lotNumberQuantities
            };
            // Removes only hard-good lines with a matching Id before adding the new one.
            actionLotQuantities.RemoveAll(hg => hg.IsHardGood && hg.HardGoodProductCode!.Id == line.HardGoodProductCode.Id);
            actionLotQuantities.Add(line);
            action.SetActionData(ActionDataType.LotNumberQuantities, actionLotQuantities);
        }

        /// <summary>
        /// Returns null if the product code is null, nothing is stored, or there is no asset match.
        /// </summary>
        public static ActionLotQuantities? GetLotNumberQuantities(this IAction action, ProductCode productCode)
        {
            if (productCode is null)
            {
                return null;
            }
            List<ActionLotQuantities>? actionLotQuantities = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities);
            if (actionLotQuantities == null)
            {
                return null;
            }
            return actionLotQuantities.FirstOrDefault(q => q.IsAsset && q.ProductCode.Id == productCode.Id);
        }
        public static ActionLotQuantities? GetLotNumberQuantities(this IAction action, HardGoodProductCode hardGoodProductCode)
        {
            if (hardGoodProductCode is null)
            {
                return null;
            }
            List<ActionLotQuantities>? actionLotQuantities = action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities);
            if (actionLotQuantities == null)
            {
                return null;
            }
            return actionLotQuantities.FirstOrDefault(q => q.IsHardGood && q.HardGoodProductCode!.Id == hardGoodProductCode.Id);
        }
    }
}
