using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Job: the lab analyses a filled cylinder: the analytes that the post-fill rules require for it
/// are listed, each is tested, and the analysis is saved only once every required one is tested.
/// </summary>
[Collection(AppHostCollection.Name)]
public class AnalysisTests
{
    private readonly AppHost app;

    public AnalysisTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Reference(c =>
        {
            c.Insert(new PostFillAnalyteTypeRulesTable { Id = 1, AssetCatIdFilter = "-1", AssetGroupIdFilter = "-1", AssetTypeIdFilter = "-1", LocationIdFilter = "-1", ActionIdFilter = "-1", ProductCodeFilter = "3", Description = "Oxygen purity" });
            c.Insert(new PostFillAnalyteTypeRuleAnalytesTable { Id = 1, RuleId = 1, AnalyteId = 2, IsRequired = true, LowerRange = 99m, UpperRange = 100m, UnitOfMeasure = "%" });
            c.Insert(new PostFillAnalyteTypesTable { Id = 2, Name = "Purity" });
        });
    }

    [Fact]
    public async Task TheAnalysisIsSavedOnceTheRequiredAnalyteIsTested()
    {
        // The summary is the action's last step here; the cylinder was scanned before it.
        var action = app.Start<AnalyzeAction>(80, ActionSubType.NotApplicable, MobileViews.ReviewEnteredItems);
        action.AddAsset(new AssetEntry { AssetId = 11, Tag = new Tag { Value = "A1" }, ProductCode = IoC.Resolve<ProductCodeRepository>().Get(3) });
        action.LotNumber = ScannedItem.WithTag("LOT7");
        action.SelectedAnalysisMethod = AnalysisMethod.Single;
        // The analyte details screen hands back the tested analyte.
        app.Navigation.On(nameof(INavigationProvider.StartSecondaryWorkflow), args => Task.FromResult(new AnalysisEntry
        {
            AnalyteRule = action.AnalysisEntries[0].AnalyteRule, AnalyteResult = AnalyteResult.Pass, MeasurementValue = "99.5"
        }));
        var screen = HostDouble<IAnalysisSummaryAdapter>.Create().With("Action", action);
        _ = new AnalysisSummaryController(screen.Instance);
        await screen.Run("InitializeAsync");
        Assert.Equal("Purity", Assert.Single(action.AnalysisEntries).AnalyteRule.AnalyteType.Name);

        await screen.Run("Next");
        Assert.Equal(LocalizableStrings.UntestedAnalytes, screen.Get<string>("WarningMessage"));
        Assert.Empty(app.QueuedRecords);

        await screen.Run("AddAnalysis");
        await screen.Run("Next");

        var entry = Assert.Single(AppHost.Restore<AnalyzeAction>(Assert.Single(app.QueuedRecords)).AnalysisEntries);
        Assert.Equal((AnalyteResult.Pass, "99.5"), (entry.AnalyteResult, entry.MeasurementValue));
    }
}
