/*
 * Looks up candidate assets for a secondary workflow from a tag or serial number plus key field
 * values, and stores the outcome in the workflow. Every property except ExistingAssets reads and
 * writes the workflow's data bag under a fixed string key, so facades built on the same workflow
 * see the same values. The constructor loads options and existing assets, and seeds empty
 * KeyFields and PossibleAssets when none are stored. ValidateAndLoadPossibleAssetMatches needs the
 * adapter constructor, because it shows progress, errors and alerts through the adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.Core;

public class SecondaryWorkflowKeyFieldFacade
{
    private readonly ISecondaryWorkflowAdapter adapter;
    private readonly SecondaryWorkflow workflow;
    private readonly AssetsSearchService assetsSearchService;
    private readonly ManualAssetEntryViaKeyFieldsOptions options;
    private readonly AssetAlertDisplayService assetAlertDisplayService;
    private readonly INetworkStatusProvider networkStatusProvider;

    /// <summary>
    /// Leaves adapter null, so a facade made this way can read and write workflow data, but
    /// ValidateAndLoadPossibleAssetMatches throws.
    /// </summary>
    public SecondaryWorkflowKeyFieldFacade(SecondaryWorkflow workflow)
    {
        this.workflow = workflow;
        assetsSearchService = IoC.Resolve<AssetsSearchService>();
        assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        options = workflow.GetData<ManualAssetEntryViaKeyFieldsOptions>(workflow.WorkflowOptionsKey) ??
                  new ManualAssetEntryViaKeyFieldsOptions();

        ExistingAssets = workflow.GetData<List<AssetEntry>>(workflow.WorkflowDataKey) ?? new List<AssetEntry>();

        // Each ??= goes through the getter, so a collection already stored in the workflow is
        // kept, and only a missing one is replaced by an empty one.
        KeyFields ??= new();
        PossibleAssets ??= new();
    }

    public SecondaryWorkflowKeyFieldFacade(ISecondaryWorkflowAdapter adapter)
        : this(adapter.Workflow)
    {
        this.adapter = adapter;
    }

    public List<AssetEntry> ExistingAssets { get; private set; }

    public Dictionary<int, string> KeyFields
    {
        get => workflow.GetData<Dictionary<int, string>>("KeyFields");
        private set => workflow.SetData("KeyFields", value);
    }

    public ScannedItem CurrentTag
    {
        get => workflow.GetData<ScannedItem>("CurrentTag");
        set => workflow.SetData("CurrentTag", value);
    }

    public string CurrentSerialNumber
    {
        get => workflow.GetData<string>("CurrentSerialNumber");
        set => workflow.SetData("CurrentSerialNumber", value);
    }

    public AssetEntryType AssetEntryType
    {
        get => workflow.GetData<AssetEntryType>("AssetEntryType");
        set => workflow.SetData("AssetEntryType", value);
    }

    public List<AssetSearchResult> PossibleAssets
    {
        get => workflow.GetData<List<AssetSearchResult>>("PossibleAssets");
        private set => workflow.SetData("PossibleAssets", value);
    }

    public AssetSearchResult SelectedAsset
    {
        get => workflow.GetData<AssetSearchResult>("SelectedAsset");
        set => workflow.SetData("SelectedAsset", value);
    }

    /// <summary>
    /// Returns true when the match state was stored. Returns false when offline, when the response
    /// is invalid, or when options require a found asset and none came back.
    /// </summary>
    public async Task<bool> ValidateAndLoadPossibleAssetMatches()
    {
        if (adapter is null)
        {
            throw new ArgumentNullException(nameof(adapter));
        }

        // Exits before the progress indicator is shown and without any message.
        if (networkStatusProvider.IsOffline)
        {
            return false;
        }

        try
        {
            adapter.ShowProgressIndicator();

            ApiResponse<List<AssetSearchResult>> searchResponse;
            var actionId = AppData.CurrentAction.ActionId;
            var tag = CurrentTag.TagValueOrDefault();
            // A tag takes priority, and the serial number is searched only when the current tag
            // yields no value.
            if (tag.HasValue())
            {
                searchResponse = await assetsSearchService.SearchByTagForAction(actionId,
                    tag,
                    includeContainerChildren: false,
                    KeyFields);
            }
            else
            {
                searchResponse = await assetsSearchService.SearchBySerialForAction(actionId,
                    false,
                    serialNumber: CurrentSerialNumber,
                    KeyFields);
            }

            if (searchResponse.IsInvalid)
            {
                var messageToDisplay = searchResponse.ServerErrorOr(LocalizableStrings.UnknownAddNewValidationError);

                // Adapters of this kind get the message in their warning field instead of an error
                // dialog.
                if (adapter is IRequireNetworkConnectivity networkAdapter)
                {
                    networkAdapter.WarningMessage = messageToDisplay;
                }
                else
                {
                    await adapter.ShowErrorMessageAsync(messageToDisplay);
                }

                return false;
            }

            if (options.RequiresAssetToBeFound && searchResponse.Data.None())
            {
                var warningMessage = tag.HasValue()
                    ? LocalizableStrings.AssetNotFoundWithTrackingNumber.FormatUsing(tag)
                    : LocalizableStrings.AssetNotFoundWithSerialNumber.FormatUsing(CurrentSerialNumber);

                await adapter.ShowErrorMessageAsync(warningMessage, LocalizableStrings.AssetNotFoundErrorTitle);
                return false;
            }

            var possibleMatches = searchResponse.Data;
            // Exactly one match with no server message is selected directly. For example, one
            // match carrying a server message, or three matches, leave SelectedAsset null and the
            // list for choosing.
            if (possibleMatches.HasSingleItem() && possibleMatches.Single().ServerMessage.DoesNotHaveValue())
            {
                PossibleAssets = null;
                SelectedAsset = possibleMatches.Single();
            }
            else
            {
                // An empty result becomes null, which can only happen when options do not require
                // the asset to be found.
                PossibleAssets = possibleMatches.HasItems() ? possibleMatches : null;
                SelectedAsset = null;
            }

            // In the single-match case PossibleAssets is null here, so the alert service receives
            // null.
            await assetAlertDisplayService.ProcessAlerts(adapter, PossibleAssets);
            return true;
        }
        finally
        {
            // Runs on every exit after the indicator was shown, including early returns and
            // exceptions from the search.
            adapter.DismissProgressIndicator();
        }
    }
}
