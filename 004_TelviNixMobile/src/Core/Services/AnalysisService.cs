/*
 * Builds and posts analysis records for an analyze action on a single asset, and supplies
 * post-fill analyte rules, rule analytes and analyte types. The three repositories are resolved
 * from IoC once, in the constructor. The request builder is public and separate from the post, so
 * a request can be built without sending it. Lookups by rule and by product code use the session's
 * default location, with 0 standing in when none is set.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.Core.Services;

public class AnalysisService : BaseService
{
    private readonly PostFillAnalyteTypeRulesRepository postFillAnalyteTypeRulesRepository;
    private readonly PostFillAnalyteTypeRuleAnalytesRepository postFillAnalyteTypeRuleAnalytesRepository;
    private readonly PostFillAnalyteTypesRepository postFillAnalyteTypesRepository;

    public AnalysisService()
    {
        postFillAnalyteTypeRulesRepository = IoC.Resolve<PostFillAnalyteTypeRulesRepository>();
        postFillAnalyteTypeRuleAnalytesRepository = IoC.Resolve<PostFillAnalyteTypeRuleAnalytesRepository>();
        postFillAnalyteTypesRepository = IoC.Resolve<PostFillAnalyteTypesRepository>();
    }
        
    public async Task CreateAnalysisRecord(AnalyzeAction action)
    {
        var requestModel = CreateAnalysisRecordRequest(action);
        await PostAndThrowIfError(requestModel);
    }

    public CreateAnalysisRecord CreateAnalysisRecordRequest(AnalyzeAction action)
    {   
        // Single throws unless the action holds exactly one asset, and AssetId must have a value
        // or the next lines throw.
        var assetEntry = action.Assets.Single();
        return new CreateAnalysisRecord
        {
            AssetHolderId = assetEntry.HolderId ?? 0,
            AssetId = assetEntry.AssetId!.Value,
            AssetProductCodeId = assetEntry.ProductCode.Id,
            AssetTrackNum = assetEntry.Tag?.Value ?? assetEntry.SerialNumber,
            AssetTypeId = assetEntry.ProductCode.AssetTypeId,
            DynamicFormEntries = GetDynamicFormEntries(action),
            Geolocations = action.Geolocations.ConvertForApi(),
            LocationId = PreferencesManager.AuthenticationSession.DefaultLocationTId ?? 0,
            LotNumber = action.LotNumber.Tag.Value,
            RecordAnalytes = action.AnalysisEntries.Where(ae => ae.AnalyteResult != AnalyteResult.Untested).Select(a => new AnalyteEditModel
            {
                AnalyteTypeId = a.AnalyteRule.AnalyteId,
                Passed = a.AnalyteResult == AnalyteResult.Pass,
                Uncertainty = a.Uncertainty,
                UnitOfMeasure = a.SelectedUnitOfMeasure,
                Value = a.MeasurementValue,
                AnalyticInstrumentId = a.Instrument?.Id,
                AnalyticPrincipleId = a.Principle?.Id
            }).ToArray(),
            SignatureData = action.SignatureData?.Bytes,
            SignersName = action.SignersName ?? string.Empty,
            TestMethod = (TestMethods)(action.SelectedAnalysisMethod == Enums.AnalysisMethod.Batch ? 1 : 0),
            TestTiming = (TestTimings)(action.SelectedAnalysisTestTime == Enums.AnalysisTestTimes.PostFill ? 0 : 1),
            UserEntryEndDate = action.Effective,
            UserEntryStartDate = action.Started,
            UserId = action.UserId
        };
    }
        
    /// <summary>
    /// Rules are matched on the product code's category, group, type and ID, the default location
    /// (0 if unset), and the action ID.
    /// </summary>
    public IEnumerable<PostFillAnalyteTypeRule> GetPostFillAnalyteTypeRules(AssetEntry assetEntry, int actionId)
    {
        var pc = assetEntry.ProductCode;
        return postFillAnalyteTypeRulesRepository.GetForAssetDetails(pc.AssetCategoryId, pc.AssetGroupId, pc.AssetTypeId, pc.Id,
            PreferencesManager.AuthenticationSession.DefaultLocationTId ?? 0, actionId);
    }

    public IEnumerable<PostFillAnalyteTypeRuleAnalytes> GetPostFillAnalyteTypeRuleAnalytes(int analyteTypeRuleId)
    {
        return postFillAnalyteTypeRuleAnalytesRepository.GetForRuleId(analyteTypeRuleId);
    }
    public PostFillAnalyteType GetPostFillAnalyteType(int analyteId)
    {
        return postFillAnalyteTypesRepository.GetForAnalyteId(analyteId);
    }

    /// <summary>
    /// Keeps the first rule-analyte row for each analyte ID. For example, rows for analytes 7, 7
    /// and 9 give two entries, and each one is linked to its active analyte type.
    /// </summary>
    public IEnumerable<PostFillAnalyteTypeRuleAnalytes> GetAllActiveAnalyteTypeRuleAnalytes()
    {
        var analyteTypes = postFillAnalyteTypesRepository.GetAllActivePostFillAnalyteTypes();
        var result = postFillAnalyteTypeRuleAnalytesRepository
            .GetAll()
            .GroupBy(a => a.AnalyteId)
            .Select(a => a.First())
            .ToList();

        // This sets AnalyteType on the returned objects themselves. An analyte with no active type
        // gets null.
        result.ForEach(q => q.AnalyteType = analyteTypes.FirstOrDefault(t => t.Id == q.AnalyteId));

        return result;
    }
}
