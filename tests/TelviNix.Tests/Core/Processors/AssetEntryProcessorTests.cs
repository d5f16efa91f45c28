using TelviNix.Mobile;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Tests.Support;
using Xunit;
using CascadeMode = TelviNix.Mobile.Core.Processors.AssetEntryProcessors.CompositeAssetEntryProcessor.CascadeMode;

namespace TelviNix.Tests.Core.Processors;

/// <summary>
/// What happens to an asset right after it is scanned on an action: the processors ask the user
/// for missing data (on a modal screen, answered here by the host's navigation) and accept or
/// refuse the scan.
/// </summary>
[Collection(AppHostCollection.Name)]
public class AssetEntryProcessorTests
{
    private readonly AppHost host;
    private readonly IAdapter screen = HostDouble<IAdapter>.Create().Instance;

    public AssetEntryProcessorTests(AppHost host)
    {
        this.host = host;
        host.Reset();
    }

    private void UserAnswers(params object[] answers)
    {
        var queue = new Queue<object>(answers);
        host.Navigation.On(nameof(INavigationProvider.ShowModalAsync), _ => queue.Dequeue());
    }

    private static AssetEntry Asset(bool lotRequired, string lotNumber = null, bool isShip = true) => new()
    {
        IsShip = isShip,
        LotNumber = lotNumber,
        ProductCode = new ProductCode { Id = 1, IsLotNumberRequiredDuringDelivery = lotRequired }
    };

    [Fact]
    public async Task DeliveredContainer_AsksForEachMissingLotNumber()
    {
        var first = Asset(lotRequired: true);
        var known = Asset(lotRequired: true, lotNumber: "L0");
        var second = Asset(lotRequired: true);
        var container = new ContainerEntry { IsShip = true, AssetsInContainer = new List<AssetEntry> { first, known, second } };
        UserAnswers("L1", "L2");

        var accepted = await IoC.Resolve<SetLotNumberAssetEntryProcessor>()
            .ProcessAsync(new AssetEntryProcessorParameters { Adapter = screen, ItemEntryResult = new ItemEntryResult(container) });

        Assert.True(accepted);
        Assert.Equal(new[] { "L1", "L0", "L2" }, new[] { first.LotNumber, known.LotNumber, second.LotNumber });
        Assert.True(first.WasLotNumberCollected && second.WasLotNumberCollected && !known.WasLotNumberCollected);
        Assert.Equal(2, host.Navigation.CallsTo(nameof(INavigationProvider.ShowModalAsync)).Count());
    }

    [Theory]
    [InlineData(true, true, false, 1)]
    [InlineData(true, false, true, 0)]
    [InlineData(false, true, true, 0)]
    public async Task DeliveredAsset_WithoutItsLotNumberIsRefused(bool isShip, bool lotRequired, bool accepted, int prompts)
    {
        UserAnswers(new object[] { null });

        var result = await IoC.Resolve<SetLotNumberAssetEntryProcessor>().ProcessAsync(new AssetEntryProcessorParameters
        {
            Adapter = screen,
            ItemEntryResult = new ItemEntryResult(Asset(lotRequired, isShip: isShip))
        });

        Assert.Equal(accepted, result);
        Assert.Equal(prompts, host.Navigation.CallsTo(nameof(INavigationProvider.ShowModalAsync)).Count());
    }

    [Theory]
    [InlineData(CascadeMode.StopIfNotComplete, false, 7)]
    [InlineData(CascadeMode.ContinueIfNotComplete, true, 0)]
    public async Task ChainedProcessors_StopAtARefusalUnlessToldToContinue(CascadeMode mode, bool accepted, int volumeLeft)
    {
        var asset = new AssetEntry { HasServerVolumeSet = true, Volume = new Measurement { Value = 7 } };
        UserAnswers(new ExpirationDateResult { WasUpdated = false });
        var processor = new CompositeAssetEntryProcessor(
            new IAssetEntryProcessor[] { IoC.Resolve<SetExpirationDateAssetEntryProcessor>(), new NormalFillAssetEntryProcessor() }, mode);

        var result = await processor.ProcessAsync(new AssetEntryProcessorParameters { Adapter = screen, ItemEntryResult = new ItemEntryResult(asset) });

        Assert.Equal(accepted, result);
        Assert.Equal(volumeLeft, asset.Volume.Value);
    }

    [Fact]
    public async Task ExpirationDate_EnteredOnTheModalIsKept()
    {
        var asset = new AssetEntry();
        var date = new DateTime(2030, 5, 1, 0, 0, 0, DateTimeKind.Utc);
        UserAnswers(new ExpirationDateResult { WasUpdated = true, ExpirationDateUtc = date });

        var accepted = await IoC.Resolve<SetExpirationDateAssetEntryProcessor>()
            .ProcessAsync(new AssetEntryProcessorParameters { Adapter = screen, ItemEntryResult = new ItemEntryResult(asset) });

        Assert.True(accepted);
        Assert.Equal(date, asset.ExpDate);
    }
}
