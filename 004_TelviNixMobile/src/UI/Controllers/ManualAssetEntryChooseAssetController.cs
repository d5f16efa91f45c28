/*
 * Lets the user pick one asset, or choose none, for a manual asset entry step and returns it as a
 * single item entry result. The key-field facade holds the lookup state: possible assets, the
 * selected asset, tag, serial number and key fields. A ChooseAssetComponentController runs the
 * choosing UI and reports back through the callbacks set in InitializeAsync. OnAssetChosen and the
 * add-new callback write the selection back into the facade. GetResult reads it from there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ManualAssetEntryChooseAssetController(IManualAssetEntryChooseAssetAdapter adapter) : BaseSecondaryWorkflowController<IManualAssetEntryChooseAssetAdapter, ManualAssetEntryChooseAssetController>(adapter)
{
    private readonly SecondaryWorkflowKeyFieldFacade keyFieldFacade = new(adapter);
    private readonly AssetDoesNotHaveServerErrorSpecification assetDoesNotHaveServerErrorSpecification = new();
    private ChooseAssetComponentController chooseAssetComponent;

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        Adapter.ViewTitle = LocalizableStrings.ViewTitleManualAssetEntryChooseAsset;
        var options = new ChooseAssetOptions
        {
            AllowPartialMatches = true,
            CanContinue = b => Adapter.CanContinue = b,
            ChooseAssetInstruction = LocalizableStrings.ManualEntryChooseAssetInstruction,
            EntryType = keyFieldFacade.AssetEntryType,
            GetSelectedAsset = () => keyFieldFacade.SelectedAsset,
            OnAfterAddNewNavigateNext = Next,
            NoExactMatchFoundForLookupCriteria = NoExactKeyFieldMatchFound,
            PossibleAssets = keyFieldFacade.PossibleAssets,
            RequiresAssetToBeFound = false,
            OnAddNewSelected = _ => { keyFieldFacade.SelectedAsset = null; return Task.FromResult<AssetSearchResult>(null); },
            OnAssetChosen = OnAssetChosen,
            ValidAssetSelectionSpecifications = GetValidAssetSpecifications(),
            ValidateAndLoadPossibleAssetMatches = () => keyFieldFacade.ValidateAndLoadPossibleAssetMatches()
        };
        
        chooseAssetComponent = new ChooseAssetComponentController(Adapter.ChooseAssetComponent, Adapter, options);
        await chooseAssetComponent.InitializeAsync();
    }

    /// <summary>
    /// A non-null choice clears the tag, serial number and key fields held in the facade. Choosing
    /// null keeps them.
    /// </summary>
    private void OnAssetChosen(AssetSearchResult asset)
    {
        keyFieldFacade.SelectedAsset = asset;
        if (asset != null)
        {
            keyFieldFacade.CurrentTag = null;
            keyFieldFacade.CurrentSerialNumber = null;
            keyFieldFacade.KeyFields.Clear();
        }
    }

    protected override object GetResult()
    {
        var assetEntry = AssetEntry.FromAssetSearchResult(keyFieldFacade.SelectedAsset, false,
            null, false);

        // Always a one-element list with ServerFlag.None.
        var results = new List<ItemEntryResult> { new(assetEntry, ServerFlag.None) };

        return results;
    }
    
    private IEnumerable<ISpecification<AssetSearchResult>> GetValidAssetSpecifications() => [assetDoesNotHaveServerErrorSpecification];

    /// <summary>
    /// True unless there is exactly one possible asset and it matches every key field. For example,
    /// two possible assets give true even if both match.
    /// </summary>
    private bool NoExactKeyFieldMatchFound() => keyFieldFacade.PossibleAssets.Count != 1 || keyFieldFacade.PossibleAssets.None(IsExactMatch);

    /// <summary>
    /// Every key field needs a custom property whose TypeId equals the key and whose value matches.
    /// When there are no key fields, the method returns true. SingleOrDefault throws if a result
    /// has more than one property with the same TypeId.
    /// </summary>
    private bool IsExactMatch(AssetSearchResult result)
    {
        foreach (var keyField in keyFieldFacade.KeyFields)
        {
            var customAsset = result.CustomAssetInfoProperties.SingleOrDefault(cai => cai.TypeId == keyField.Key);

            if (customAsset == null)
            {
                return false;
            }

            if (!customAsset.ValueEquals(keyField.Value))
            {
                return false;
            }
        }

        return true;
    }
}
