using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The analysis's first step (IAnalysisLotNumberAndMethodAdapter): the lot number analysed, scanned or keyed in,
/// the analysis method and the test time, which the summary shows and the analysis record carries.
/// </summary>
public class AnalysisLotNumberAndMethodController : BaseAnalyzeController<IAnalysisLotNumberAndMethodAdapter, AnalyzeAction, AnalysisLotNumberAndMethodController>
{
    private Input<ScannedItem> lotNumberInput;

    public AnalysisLotNumberAndMethodController(IAnalysisLotNumberAndMethodAdapter adapter) : base(adapter)
    {
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        lotNumberInput = new Input<ScannedItem>(Action.LotNumber, lotNumber =>
        {
            Action.LotNumber = lotNumber;
            Validate();
        });
        Adapter.LotNumberInput = lotNumberInput;
        Adapter.AnalysisMethods = Enum.GetValues<AnalysisMethod>().Select(m => (m, m.ToString()));
        Adapter.AnalysisTestTimes = Enum.GetValues<AnalysisTestTimes>().Select(t => (t, t.ToString()));
        Adapter.SelectedAnalysisMethod = Action.SelectedAnalysisMethod;
        Adapter.SelectedAnalysisTestTime = Action.SelectedAnalysisTestTime;
        Adapter.AnalysisTestTimeVisible = true;
        Adapter.OnAnalysisMethodSelected = method => Action.SelectedAnalysisMethod = method.AnalisisMethodE;
        Adapter.OnAnalysisTestTimeSelected = testTime => Action.SelectedAnalysisTestTime = testTime.AnalysisTestTimes;
        Adapter.OnScanLotNumber = ScanLotNumber;
        Validate();
    }

    private async Task ScanLotNumber()
    {
        var scanned = await IoC.Resolve<INavigationProvider>().ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems,
            new ScanItemsOptions { ItemTypes = [ScanItemType.LotNumber] });
        if (scanned.HasItems() && scanned[0].TagValueOrDefault().HasValue())
        {
            lotNumberInput.Value = scanned[0];
        }
    }

    protected override Task HardwareScanReceived(string value, TagType tagType)
    {
        lotNumberInput.Value = ScannedItem.FromHardwareScan(value);
        return Task.CompletedTask;
    }

    private void Validate()
    {
        Adapter.CanContinue = Action.LotNumber.TagValueOrDefault().HasValue();
    }
}
