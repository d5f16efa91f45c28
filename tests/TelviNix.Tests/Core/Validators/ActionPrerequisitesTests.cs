using TelviNix.Mobile;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.Validators;

/// <summary>
/// Whether an action may start: the prerequisites that ActionPrerequisitesValidator checks for
/// the action chosen on the home screen.
/// </summary>
[Collection(AppHostCollection.Name)]
public class ActionPrerequisitesTests
{
    private readonly AppHost host;

    public ActionPrerequisitesTests(AppHost host)
    {
        this.host = host;
        host.Reset();
    }

    [Theory]
    [InlineData(LegacyActionIds.Load, TruckLoadTypes.Online, TAMobile7AddNewModes.WithoutLookup, false)]
    [InlineData(LegacyActionIds.Load, TruckLoadTypes.Offline, TAMobile7AddNewModes.WithoutLookup, true)]
    [InlineData(LegacyActionIds.Add, TruckLoadTypes.Online, TAMobile7AddNewModes.GenericWithLookup, false)]
    [InlineData(LegacyActionIds.Add, TruckLoadTypes.Online, TAMobile7AddNewModes.WithoutLookup, true)]
    [InlineData(145, TruckLoadTypes.Offline, TAMobile7AddNewModes.WithoutLookup, false)]
    [InlineData(9999, TruckLoadTypes.Online, TAMobile7AddNewModes.GenericWithLookup, true)]
    public void OfflineDevice_StartsOnlyTheActionsThatNeedNoServer(int actionId, TruckLoadTypes truckLoad, TAMobile7AddNewModes addMode, bool allowed)
    {
        host.Configure(new DeviceConfig { TruckLoadType = truckLoad, AddNewModeTAMobile7 = addMode });
        host.Network.IsOnline = false;

        var result = new ActionPrerequisitesValidator().ValidatePrerequisitesFor(new MobileAction { TId = actionId }, null);

        Assert.Equal(allowed, result.IsValid);
        Assert.Equal(allowed ? null : LocalizableStrings.NetworkReachablePrerequisitesNotMetErrorMessage, result.ErrorMessage);
    }

    [Fact]
    public void OnlineDevice_StartsAServerAction()
    {
        host.Configure(new DeviceConfig());

        Assert.True(new ActionPrerequisitesValidator().ValidatePrerequisitesFor(new MobileAction { TId = 145 }, null).IsValid);
    }
}
