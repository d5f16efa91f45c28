using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Rules of the sort trip's lines that don't match (the job itself: TruckTests): a product marked as
/// needing no reason may be short-picked without one.
/// </summary>
[Collection(AppHostCollection.Name)]
public class SortTripTests : IDisposable
{
    private readonly AppHost app;
    private readonly LoopbackHttps server;

    public SortTripTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        // Two OX20 ordered on the trip, one picked.
        server = new LoopbackHttps(r => (200, r.PathAndQuery.StartsWith("/api/trips/T100/orders")
            ? """{"totalRows":1,"rows":[{"tId":1,"orderNumber":"O1","customer":{"tId":40,"mId":"C40","name":"Acme"},"lineItems":[{"productCode":{"tId":3,"mId":"OX20","name":"Oxygen"},"orderQuantity":2}],"hardGoods":[]}]}"""
            : """{"assets":[{"tag":"A1","productCodeTId":3,"productCodeName":"OX20"}]}"""));
        app.Preferences.Hostname = server.Hostname;
    }

    public void Dispose() => server.Dispose();

    private async Task<(SortTripAction, HostDouble<IBaseItemsNotMatchingAdapter>)> OpenItemsNotMatching()
    {
        var action = app.Start<SortTripAction>(84, ActionSubType.NotApplicable, MobileViews.SortTripReviewItems);
        action.Trip = new Trip { TripNumber = "T100", TruckId = 9 };
        var screen = HostDouble<IBaseItemsNotMatchingAdapter>.Create().With("Action", action);
        _ = new SortTripItemsNotMatchingController(screen.Instance);
        await screen.Run("InitializeAsync");
        return (action, screen);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public async Task AProductMarkedAsNeedingNoReasonCanBeShortPickedWithoutOne(bool reasonNotRequired, bool canContinue)
    {
        app.Reference(c => c.Insert(new CustomInfoTable { Id = 1, ItemId = 3, TypeId = 355, BooleanValue = reasonNotRequired }));

        var (_, screen) = await OpenItemsNotMatching();

        Assert.Equal(canContinue, screen.Get<bool>("CanContinue"));
    }
}
