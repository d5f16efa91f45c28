/*
 * Builds warning text for asset search results by running four note getters against each result
 * and joining the non-empty notes with newlines. It also lists the custom asset info type ids to
 * ignore. The getters delegate to a MaintenanceAssetFormatter built from the same action.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;

public class MaintenanceAssetSearchResultFormatter : IAssetSearchResultFormatter
{
    private readonly List<Func<AssetSearchResult, string?>> warningFuncs;
    private readonly MaintenanceAssetFormatter maintenanceAssetFormatter;
    private readonly MaintenanceWithKeyFieldsAction action;

    public MaintenanceAssetSearchResultFormatter(MaintenanceWithKeyFieldsAction action)
    {
        this.action = action;
        maintenanceAssetFormatter = new MaintenanceAssetFormatter(action);
        // The list order sets the line order of the joined warnings.
        warningFuncs =
        [
            GetMissingPropertiesNote,
            GetStoppedAssetNote,
            GetRemovedFromLotNote,
            GetFlaggedForMaintenanceNote
        ];
    }

    public string? GetWarningsFor(AssetSearchResult assetSearchResult)
    {
        // With no notes, the joined result is an empty string, not null.
        var warnings = warningFuncs
            .Select(getWarning => getWarning(assetSearchResult))
            .Where(warning => warning.HasValue()).ToArray();
        return string.Join(Environment.NewLine, warnings);
    }

    public IEnumerable<int> CustomAssetInfoTypesToIgnore
    {
        get
        {
            // Lazily concatenates the rule ids with two fixed ids and re-reads the action's rules
            // on each enumeration; duplicates are kept.
            return action.CustomAssetInfoTypeSubActionRulesForAction
                .Select(rule => rule.CustomAssetInfoTypeId)
                .Concat([
                    390,
                    333
                ]);
        }
    }

    private string? GetMissingPropertiesNote(AssetSearchResult asset)
    {
        return maintenanceAssetFormatter.GetMissingPropertiesNote(asset);
    }

    private static string? GetStoppedAssetNote(AssetSearchResult asset)
    {
        return MaintenanceAssetFormatter.GetStoppedAssetNote(asset);
    }

    private static string? GetRemovedFromLotNote(AssetSearchResult asset)
    {
        return MaintenanceAssetFormatter.GetRemovedFromLotNote(asset);
    }

    private string? GetFlaggedForMaintenanceNote(AssetSearchResult asset)
    {
        return maintenanceAssetFormatter.GetFlaggedForMaintenanceNote(asset);
    }
}
