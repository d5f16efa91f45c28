/*
 * Configures the base entered-item formatter to show maintenance notes in red. It uses the same
 * four note getters, in the same order, as the asset search formatter. Each getter skips entries
 * that are not action assets and otherwise asks a MaintenanceAssetFormatter built from the action.
 */
using System.Drawing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.EnteredItemFormatters
{
    public class MaintenanceEnteredItemFormatter : EnteredItemFormatter
    {
        private readonly MaintenanceAssetFormatter maintenanceAssetFormatter;

        public MaintenanceEnteredItemFormatter(BaseAction action)
        {
            maintenanceAssetFormatter = new MaintenanceAssetFormatter(action);
            // Entries that are not IActionAsset get null from every getter, so they receive no
            // maintenance notes.
            AdditionalDataFuncs =
            [
                GetMissingPropertiesNote,
                GetStoppedAssetNote,
                GetRemovedFromLotNote,
                GetFlaggedForMaintenanceNote
            ];
            AdditionalDataColor = Color.Red;
        }

        private string? GetMissingPropertiesNote(IEnteredItem enteredItem)
        {
            // Instance formatter methods are wrapped in lambdas; the static ones are passed as
            // method groups.
            return GetNoteForActionAsset(enteredItem, asset => maintenanceAssetFormatter.GetMissingPropertiesNote(asset));
        }

        private static string? GetStoppedAssetNote(IEnteredItem enteredItem)
        {
            return GetNoteForActionAsset(enteredItem, MaintenanceAssetFormatter.GetStoppedAssetNote);
        }

        private static string? GetRemovedFromLotNote(IEnteredItem enteredItem)
        {
            return GetNoteForActionAsset(enteredItem, MaintenanceAssetFormatter.GetRemovedFromLotNote);
        }

        private string? GetFlaggedForMaintenanceNote(IEnteredItem enteredItem)
        {
            return GetNoteForActionAsset(enteredItem, asset => maintenanceAssetFormatter.GetFlaggedForMaintenanceNote(asset));
        }

        /// <summary>
        /// The type test both filters and casts, so getNote only ever receives an IActionAsset.
        /// </summary>
        private static string? GetNoteForActionAsset(IEnteredItem enteredItem, Func<IActionAsset, string?> getNote)
        {
            if (enteredItem is not IActionAsset asset)
            {
                return null;
            }

            return getNote(asset);
        }
    }
}
