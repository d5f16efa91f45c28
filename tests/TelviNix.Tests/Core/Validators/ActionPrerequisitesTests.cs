using TelviNix.Mobile;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions.Domain;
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

    /// <summary>
    /// A delivery (action 6) starts without a location unless it is paperless; a paperless one needs the location it
    /// goes out from, with the delivery counter (317) and sales point (316) that the device config requires of it.
    /// </summary>
    [Theory]
    [InlineData(false, false, "317", null, true, null)]
    [InlineData(true, false, "", null, false, "not met")]
    [InlineData(true, true, "317,316", "12", false, "Required POD delivery fields missing: Sales point identifier")]
    [InlineData(true, true, "317", "x", false, "Required POD delivery fields missing: Delivery counter")]
    [InlineData(true, true, "317,316", "12", true, null, "001")]
    public void Delivery_PaperlessNeedsItsLocationWithTheRequiredCounterAndSalesPoint(bool paperless, bool hasLocation, string required, string counter, bool allowed, string message, string salesPoint = null)
    {
        host.Configure(new DeviceConfig { IsPaperlessDeliveryFeatureEnabled = paperless, CustomInfoTypesRequiredForPodDelivery = required });
        host.Reference(c =>
        {
            c.InsertOrReplace(new ConfigTable { Key = "userDetails", Json = new UserDetails { IsTruckDriver = true }.ToJson() });
            c.InsertAll(new[] { (317, counter), (316, salesPoint) }.Where(i => i.Item2 != null)
                .Select(i => new CustomInfoTable { Id = i.Item1, ItemId = 5, TypeId = i.Item1, Value = i.Item2 }));
        });
        var session = host.SignIn();
        session.InventoryLocation = hasLocation ? new Location { TId = 5, Name = "Truck 5", Type = LocationType.Truck } : null;
        host.Preferences.AuthenticationSession = session;

        var result = new ActionPrerequisitesValidator().ValidatePrerequisitesFor(new MobileAction { TId = 6 }, null);

        Assert.Equal(allowed, result.IsValid);
        Assert.Contains(message ?? "", result.ErrorMessage ?? "");
    }
}
