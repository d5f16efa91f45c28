/*
 * Records an analysis whose entries, chosen method and test time, current asset, lot number and
 * signer's details all live in the action data under their own string keys. Asset scanning accepts
 * only one asset, which must be found. Navigation to the signature view depends on the device
 * configuration resolved at construction. Saving passes the action to a new AnalysisService, which
 * creates the analysis record from it.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions;

public class AnalyzeAction : BaseAnalyzeAction, ICollectSignatureAction {
    private const string AnalysisEntriesStateKey = "AnalysisEntries";
    private const string SelectedAnalysisMethodStateKey = "SelectedAnalysisMethod";
    private const string SelectedAnalysisTestTimeStateKey = "SelectedAnalysisTestTime";
    private const string CurrentAssetIdStateKey = "CurrentAssetId";

    private const string SignersNameStateKey = "SignersName";
    private const string SignatureDataStateKey = "SignatureData";

    private const string LotNumberStateKey = "LotNumber";
    /// <summary>
    /// Keeps the Current config object taken in the constructor; if Current is later replaced by
    /// another object, this action does not see it.
    /// </summary>
    private readonly DeviceConfig deviceConfig;

    public AnalyzeAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService) {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig) {
        AnalysisService analysisService = new();
        await analysisService.CreateAnalysisRecord(this);
    }

    public override EnterAssetsOptions EnterAssetsOptions => new() {
        ScanOptions = new AssetsEntryOptions { RequireAssetToBeFound = true, MaxEntryQuantity = 1 }
    };

    public override bool CanNavigateTo(WorkflowStep step) {
        if (!base.CanNavigateTo(step)) return false;

        // A step whose view or reference view is AnalysisSignature is allowed only when the device
        // collects signatures during analysis; any other step passes once the base check does.
        // Example: base allows, step is the signature view, flag false, result false.
        return !ViewOrReferenceViewIs(step, MobileViews.AnalysisSignature) || deviceConfig.IsSignatureCollectedDuringAnalysis;
    }

    /// <summary>
    /// Null signature data, null bytes or an empty array all give false.
    /// </summary>
    public bool HasSignature => SignatureData?.Bytes is { Length: > 0 };
    public string SignersName { get => GetActionData<string>(SignersNameStateKey); set => SetActionData(SignersNameStateKey, value); }
    public SignatureData SignatureData { get => GetActionData<SignatureData>(SignatureDataStateKey); set => SetActionData(SignatureDataStateKey, value); }
    public bool SignLater => false;
    public ScannedItem LotNumber { get => GetActionData<ScannedItem>(LotNumberStateKey); set => SetActionData(LotNumberStateKey, value); }

    public List<AnalysisEntry> AnalysisEntries { get => GetActionData<List<AnalysisEntry>>(AnalysisEntriesStateKey); set => SetActionData(AnalysisEntriesStateKey, value); }
    public AnalysisMethod SelectedAnalysisMethod { get => GetActionData<AnalysisMethod>(SelectedAnalysisMethodStateKey); set => SetActionData(SelectedAnalysisMethodStateKey, value); }

    public AnalysisTestTimes SelectedAnalysisTestTime {
        get => GetActionData<AnalysisTestTimes>(SelectedAnalysisTestTimeStateKey);
        set => SetActionData(SelectedAnalysisTestTimeStateKey, value);
    }

    public int? CurrentAssetId { get => GetActionData<int?>(CurrentAssetIdStateKey); set => SetActionData(CurrentAssetIdStateKey, value); }
}
