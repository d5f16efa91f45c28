/*
 * Configures an asset-choosing screen with its candidate matches and the callbacks it calls: to
 * report whether it can continue, to record or read the chosen asset, to process that asset, and
 * to handle adding a new one. Selection rules arrive as specifications over AssetSearchResult. A
 * separate group of members covers a temporary-tag flow, with its old assets, a selection callback
 * and a duplicate-tag error message.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.AssetSearchResultFormatters;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class ChooseAssetOptions : IControllerOptions
{
    public bool AllowAddNew { get; set; }
    public bool AllowPartialMatches { get; set; }
    public IAssetSearchResultFormatter AssetSearchResultFormatter { get; set; }
    public Action<bool> CanContinue { get; set; }
    public string ChooseAssetInstruction { get; set; }
    public AssetEntryType EntryType { get; set; }
    public Func<Task> OnAfterAddNewNavigateNext { get; set; }
    public Func<bool> NoExactMatchFoundForLookupCriteria { get; set; }
    public List<AssetSearchResult> PossibleAssets { get; set; }
    public Func<IAdapter, AssetSearchResult, Task<bool>> ProcessChosenAsset { get; set; }
    public bool RequiresAssetToBeFound { get; set; }
    /// <summary>
    /// Returns a nullable result, so callers must handle the case where no asset is selected yet.
    /// </summary>
    public Func<AssetSearchResult?> GetSelectedAsset { get; set; }
    public Action<AssetSearchResult> OnAssetChosen { get; set; }
    public Func<IAdapter, Task<AssetSearchResult>> OnAddNewSelected { get; set; }
    public IEnumerable<ISpecification<AssetSearchResult>> ValidAssetSelectionSpecifications { get; set; }
    public Func<Task<bool>> ValidateAndLoadPossibleAssetMatches { get; set; }
    public bool AlwaysShowAddNew { get; set; }
    public bool IsTempTagFlow { get; set; }
    public AssetSearchResult TempTagAsset { get; set; }
    public List<AssetSearchResult> OldAssets { get; set; }
    public Action<AssetSearchResult> OnOldAssetSelected { get; set; }
    public Func<AssetSearchResult?> GetSelectedOldAsset { get; set; }
    public bool HasDuplicateTempTagError { get; set; }
    public string DuplicateTempTagErrorMessage { get; set; }
}
