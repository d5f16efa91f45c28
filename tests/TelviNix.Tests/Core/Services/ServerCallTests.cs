using System.Globalization;
using System.Text.Json;
using TelviNix.Mobile;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.Services;

/// <summary>
/// The core's server calls, made by the app's services (resolved as the app resolves them) against
/// a loopback HTTPS server that the app's host name setting points at.
/// </summary>
[Collection(AppHostCollection.Name)]
public sealed class ServerCallTests : IDisposable
{
    private readonly AppHost host;
    private LoopbackHttps server;

    public ServerCallTests(AppHost host)
    {
        this.host = host;
    }

    public void Dispose() => server?.Dispose();

    private LoopbackHttps Serve(Func<LoopbackHttps.Request, LoopbackHttps.Response> handler)
    {
        server = new LoopbackHttps(handler);
        host.Reset();
        host.SignIn();
        host.Preferences.Hostname = server.Hostname;
        return server;
    }

    private static string Error(string code, string message = "refused") =>
        $"{{\"ResponseStatus\":{{\"ErrorCode\":\"{code}\",\"Message\":\"{message}\"}}}}";

    [Fact]
    public async Task LogIn_PostsTheCredentialsAndReturnsTheToken()
    {
        Serve(_ => (200, "{\"Token\":\"abc\",\"LogoutToken\":\"out\",\"SessionId\":\"s1\"}"));

        var response = await IoC.Resolve<TokensService>().CreateBasic("driver", "secret");

        Assert.Equal(AuthenticationStatus.Success, response.Status);
        Assert.Equal("abc", response.Token);
        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/tokens/basic", $"{request.Method} {request.PathAndQuery}");
        Assert.Contains("\"password\":\"secret\"", request.Body);
        Assert.False(request.Headers.ContainsKey("X-Token"));
    }

    [Theory]
    [InlineData("InvalidCredentials", AuthenticationStatus.InvalidPassword)]
    [InlineData("UserNotFound", AuthenticationStatus.InvalidUsername)]
    [InlineData("UserLockedOut", AuthenticationStatus.LockedOut)]
    [InlineData("InvalidApiKey", AuthenticationStatus.InvalidApiKey)]
    [InlineData("SomethingElse", AuthenticationStatus.GeneralError)]
    public async Task LogIn_RefusalTellsWhy(string errorCode, AuthenticationStatus expected)
    {
        Serve(_ => (401, Error(errorCode, "No way")));

        var response = await IoC.Resolve<TokensService>().CreateBasic("driver", "wrong");

        Assert.True(response.IsInvalid);
        Assert.Equal(expected, response.Status);
        Assert.Equal("No way", response.ErrorMsg);
        Assert.Empty(host.Navigation.CallsTo(nameof(INavigationProvider.Logout)));
    }

    [Fact]
    public async Task LogIn_WithNoServerIsOffline()
    {
        Serve(_ => (200, "{}")).Dispose();

        var response = await IoC.Resolve<TokensService>().CreateBasic("driver", "secret");

        Assert.Equal(AuthenticationStatus.Offline, response.Status);
    }

    [Fact]
    public async Task CurrentUser_IsFetchedWithTheSessionTokenAndMapped()
    {
        Serve(_ => (200, "{\"TId\":12,\"FirstName\":\"Ann\",\"LastName\":\"Lee\",\"Type\":\"FollowOnUser\",\"DefaultLocation\":{\"TId\":4,\"MId\":\"BR1\",\"Name\":\"Branch 1\"}}"));

        var response = await IoC.Resolve<UsersService>().GetCurrentUser();

        Assert.False(response.IsInvalid);
        Assert.Equal(12, response.Data.TId);
        Assert.Equal(UserType.FotUser, response.Data.UserType);
        Assert.Equal("BR1", response.Data.DefaultLocation.MId);
        var request = Assert.Single(server.Requests);
        Assert.Equal("GET /api/users/current", $"{request.Method} {request.PathAndQuery}");
        Assert.Equal("token-1", request.Headers["X-Token"]);
        Assert.StartsWith("TAMobile/", request.Headers["User-Agent"]);
    }

    public static TheoryData<int, string> StatusMessages => new()
    {
        { 400, LocalizableStrings.BadRequestMessage },
        { 401, LocalizableStrings.NotAuthorizedMessage },
        { 500, LocalizableStrings.ServerErrorMessage },
        { 503, LocalizableStrings.ServerUnavailableMessage },
        { 404, LocalizableStrings.OtherRequestErrorMessage },
    };

    [Theory]
    [MemberData(nameof(StatusMessages))]
    public async Task ServerError_BecomesAnInvalidResponseWithTheStatusMessage(int status, string message)
    {
        Serve(_ => (status, Error("Nope", "server words")));

        var response = await IoC.Resolve<UsersService>().GetCurrentUser();

        Assert.True(response.IsInvalid);
        Assert.Equal(message, response.ErrorMsg);
        Assert.Equal("Nope", response.ErrorCode);
        Assert.False(response.HasSeverErrorMessage);
        Assert.NotEmpty(host.Tracker.CallsTo(nameof(IEventTracker.TrackException)));
    }

    [Fact]
    public async Task ServerMessage_IsShownWithTheAppsTermsWhenTheCallAsksForIt()
    {
        Serve(_ => (400, Error("NoSso", "No {{Customer}} sign-on")));
        host.Reference(c => c.Insert(new TermLookupTable { Key = "customer", Value = "client" }));

        var response = await IoC.Resolve<TokensService>().GetSingleSignOnDetails("driver");

        Assert.True(response.IsInvalid);
        Assert.True(response.HasSeverErrorMessage);
        Assert.Equal("No Client sign-on", response.ErrorMsg);
    }

    [Theory]
    [InlineData("ExpiredToken", true, false)]
    [InlineData("UserLockedOut", false, true)]
    [InlineData("Forbidden", false, false)]
    public async Task AuthFailure_LogsTheUserOutOnlyWhenExpiredOrLockedOut(string errorCode, bool expired, bool lockedOut)
    {
        Serve(_ => (401, Error(errorCode)));

        await IoC.Resolve<UsersService>().GetCurrentUser();

        var logouts = host.Navigation.CallsTo(nameof(INavigationProvider.Logout)).ToList();
        if (!expired && !lockedOut)
        {
            Assert.Empty(logouts);
            return;
        }

        var options = Assert.IsType<LoginOptions>(Assert.Single(logouts)[0]);
        Assert.Equal((expired, lockedOut), (options.UserExpired, options.UserLockedOut));
    }

    [Fact]
    public async Task AssetLookupByTag_FetchesPropertyTypesOnceThenSearches()
    {
        Serve(request => request.PathAndQuery.StartsWith("/api/customassetproperties")
            ? (200, "{\"TotalRows\":2,\"Rows\":[{\"TId\":5},{\"TId\":6}]}")
            : (200, "{\"TotalRows\":1,\"Rows\":[{\"TId\":90,\"Tag\":\"AB123\",\"SerialNumber\":\"SN9\",\"ProductCode\":{\"TId\":8,\"MId\":\"OX40\",\"Name\":\"Oxygen\"}}]}"));
        var service = IoC.Resolve<IAssetsSearchService>();

        var first = await service.SearchByTag("AB123");
        await service.SearchByTag("AB123");

        var asset = Assert.Single(first.Data);
        Assert.Equal((90, "AB123", "OX40"), (asset.TId, asset.Tag, asset.ProductCode));
        Assert.Single(server.Requests, r => r.PathAndQuery.StartsWith("/api/customassetproperties"));
        var search = server.Requests.Where(r => r.PathAndQuery.StartsWith("/api/assets/tags/AB123")).ToList();
        Assert.Equal(2, search.Count);
        Assert.Contains("5,6", search[0].PathAndQuery);
    }

    [Fact]
    public async Task ReferenceDataSync_DownloadsTheDatabaseAndKeepsTheServersSecrets()
    {
        Serve(_ => new LoopbackHttps.Response(200, "SQLite format 3", new[] { ("Secret-AzureNotificationHubName", "hub-1") }));

        var response = await IoC.Resolve<DatabaseService>().Get(DatabaseType.Reference, new DatabaseSyncOptions());

        Assert.Equal("SQLite format 3", System.Text.Encoding.UTF8.GetString(response.Data));
        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/mobiledatabases/smartphone/reference", $"{request.Method} {request.PathAndQuery}");
        Assert.Equal("application/octet-stream", request.Headers["Accept"]);
        Assert.Contains("\"servicingLocation\":3", request.Body);
        Assert.Equal("hub-1", host.Preferences.AzureNotificationHubName);
    }

    [Fact]
    public async Task Delivery_IsPostedWithTheCustomerAndItsShippedAndReturnedCylinders()
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig());
        var delivery = new SimpleDeliveryAction(new MobileAction { TId = 6 }, null, null, null) { Holder = new Holder { TId = 42 } };
        delivery.AddAsset(new AssetEntry { IsShip = true, AssetId = 5, Tag = new Tag { Value = "AB1", EntryMethod = EntryMethod.Scanned }, ProductCode = new ProductCode { Id = 8, Name = "OX40" } });
        delivery.AddAsset(new AssetEntry { IsShip = false, Tag = new Tag { Value = "AB2", EntryMethod = EntryMethod.Manual } });

        await delivery.SaveAsync(host.Preferences.ServerConfig);

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/deliveries", $"{request.Method} {request.PathAndQuery}");
        Assert.Equal("token-1", request.Headers["X-Token"]);
        var body = JsonDocument.Parse(request.Body).RootElement;
        Assert.Equal(42, body.GetProperty("customer").GetProperty("tId").GetInt32());
        Assert.Equal(3, body.GetProperty("originLocation").GetProperty("tId").GetInt32());
        var tagged = body.GetProperty("assets").GetProperty("tagged").EnumerateArray().ToList();
        Assert.Equal(new[] { ("AB1", "Scanned", "Delivered"), ("AB2", "Manual", "Returned") }, tagged.Select(a =>
            (a.GetProperty("tag").GetProperty("value").GetString(), a.GetProperty("tag").GetProperty("entryMethod").GetString(), a.GetProperty("direction").GetString())));
        Assert.Equal(8, tagged[0].GetProperty("productCode").GetProperty("tId").GetInt32());
    }

    [Fact]
    public async Task TruckLoad_IsPostedWithNotScannedCylindersSplitByLot()
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig());
        var oxygen = new ProductCode { Id = 8, Name = "OX40" };
        var load = new LoadTruckAction(new MobileAction { TId = 55 }, null, null, null) { Truck = new Truck { TId = 77 } };
        load.SetActionData(ActionDataType.Location, new Location { TId = 3 });
        load.AddAsset(new AssetEntry { IsShip = true, AssetId = 5, Tag = new Tag { Value = "AB1", EntryMethod = EntryMethod.Scanned } });
        load.AddNotScannedAsset(new NotScannedAssetEntry { ProductCode = oxygen, Quantity = 5 });
        load.AddNotScannedAsset(new NotScannedAssetEntry { ProductCode = new ProductCode { Id = 9 }, Quantity = 4 });
        load.GetActionData(ActionDataType.LotNumberQuantities).Add(new ActionLotQuantities
        {
            ProductCode = oxygen,
            LotAssetQuantities = new() { new() { LotNumber = "A", Quantity = 2 }, new() { LotNumber = "B", Quantity = 0 }, new() { LotNumber = "C", Quantity = 3 } }
        });

        await load.SaveAsync(host.Preferences.ServerConfig);

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/trucks/77/load", $"{request.Method} {request.PathAndQuery}");
        var assets = JsonDocument.Parse(request.Body).RootElement.GetProperty("assets");
        Assert.Equal("AB1", assets.GetProperty("tagged")[0].GetProperty("tag").GetProperty("value").GetString());
        Assert.Equal(new[] { (9, null, 4), (8, "A", 2), (8, "C", 3) }, assets.GetProperty("notScanned").EnumerateArray().Select(n => (
            n.GetProperty("productCodeTId").GetInt32(),
            n.TryGetProperty("lotNumber", out var lot) ? lot.GetString() : null,
            n.GetProperty("quantity").GetInt32())));
    }

    [Fact]
    public async Task Fill_IsPostedWithTheLotAndTheProductCodeChosenForTheFill()
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig());
        var fill = new FillAction(new MobileAction { TId = 24 }, null, null, null) { LotNumber = ScannedItem.WithTag("LOT9") };
        fill.SetActionData(ActionDataType.ProductCode, new ProductCode { Id = 8 });
        fill.AddAsset(new AssetEntry { IsShip = true, AssetId = 5, Tag = new Tag { Value = "AB1" }, ProductCode = new ProductCode { Id = 2 } });

        await fill.SaveAsync(host.Preferences.ServerConfig);

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/fills", $"{request.Method} {request.PathAndQuery}");
        var body = JsonDocument.Parse(request.Body).RootElement;
        Assert.Equal(3, body.GetProperty("location").GetProperty("tId").GetInt32());
        var cylinder = body.GetProperty("assets").GetProperty("tagged")[0];
        Assert.Equal(("LOT9", 8), (cylinder.GetProperty("lotNumber").GetString(), cylinder.GetProperty("productCode").GetProperty("tId").GetInt32()));
    }

    [Fact]
    public async Task Fill_SendsTheExpirationDateInTheGregorianCalendarOnAThaiDevice()
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig());
        var fill = new FillAction(new MobileAction { TId = 24 }, null, null, null) { LotNumber = ScannedItem.WithTag("LOT9") };
        fill.SetActionData(ActionDataType.ProductCode, new ProductCode { Id = 8 });
        fill.AddAsset(new AssetEntry { IsShip = true, AssetId = 5, Tag = new Tag { Value = "AB1" }, ProductCode = new ProductCode { Id = 2 }, ExpDate = new DateTime(2031, 6, 30) });
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("th-TH");
        try
        {
            await fill.SaveAsync(host.Preferences.ServerConfig);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        var cylinder = JsonDocument.Parse(Assert.Single(server.Requests).Body).RootElement.GetProperty("assets").GetProperty("tagged")[0];
        Assert.Equal("2031-06-30T00:00:00", cylinder.GetProperty("expirationDate").GetString());
    }

    [Fact]
    public async Task CustomerAudit_IsPostedForTheParentAndTheDepartmentsAudited()
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig());
        var customer = new Holder { TId = 40 };
        var audit = new CustomerAuditAction(new MobileAction { TId = 92 }, null, null, null)
        {
            PrimaryHolderSelection = new Holder { TId = 41, ParentHolder = customer },
            SecondaryHolderSelections = new List<Holder> { new() { TId = 41 }, new() { TId = 42 } }
        };
        audit.AddAsset(new AssetEntry { AssetId = 5, Tag = new Tag { Value = "AB1" }, ProductCode = new ProductCode { Id = 8 } });
        audit.AddNotScannedAsset(new NotScannedAssetEntry { ProductCode = new ProductCode { Id = 9 }, Quantity = 2 });

        await audit.SaveAsync(host.Preferences.ServerConfig);

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/records/customeraudit", $"{request.Method} {request.PathAndQuery}");
        var body = JsonDocument.Parse(request.Body).RootElement;
        Assert.Equal(40, body.GetProperty("parentHolderId").GetInt32());
        Assert.Equal(new[] { 41, 42 }, body.GetProperty("auditHolderIds").EnumerateArray().Select(i => i.GetInt32()));
        Assert.Equal("AB1", body.GetProperty("assets").GetProperty("tagged")[0].GetProperty("tag").GetProperty("value").GetString());
        Assert.Equal(2, body.GetProperty("assets").GetProperty("notScanned")[0].GetProperty("quantity").GetInt32());
    }

    [Theory]
    [InlineData(true, MaintenanceActionType.AtCustomer, 42, 9)]
    [InlineData(true, MaintenanceActionType.InHouse, null, 9)]
    [InlineData(false, MaintenanceActionType.AtCustomer, null, 3)]
    public async Task Maintenance_IsPostedWithItsWorkAndTheCustomerOnlyWhenDoneAtTheCustomer(bool atCustomerEnabled, MaintenanceActionType type, int? customer, int location)
    {
        Serve(_ => (200, "{}"));
        host.Configure(new DeviceConfig { MaintenanceEnableAtCustomer = atCustomerEnabled });
        host.Reference(c => c.Insert(new TelviNix.Mobile.Data.Tables.Reference.LocationTable { Id = 3, Name = "Branch 3" }));
        var maintenance = new StandardMaintenanceAction(new MobileAction { TId = 102 }, null, null, null)
        {
            SelectedSubActions = new List<SubAction> { new() { Id = 20, Name = "Valve change" } }
        };
        _ = new MaintenanceActionDecorator(maintenance) { MaintenanceType = type, Location = new Location { TId = 9 }, Holder = new Holder { TId = 42 } };
        maintenance.AddAsset(new AssetEntry { AssetId = 5, Tag = new Tag { Value = "AB1" } });

        await maintenance.SaveAsync(host.Preferences.ServerConfig);

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST /api/records/maintenance", $"{request.Method} {request.PathAndQuery}");
        var body = JsonDocument.Parse(request.Body).RootElement;
        Assert.Equal(location, body.GetProperty("location").GetProperty("tId").GetInt32());
        Assert.Equal(20, body.GetProperty("subActions")[0].GetProperty("tId").GetInt32());
        Assert.Equal(5, body.GetProperty("assets").GetProperty("tagged")[0].GetProperty("tId").GetInt32());
        Assert.Equal(customer, body.TryGetProperty("customer", out var c) ? c.GetProperty("tId").GetInt32() : null);
    }
}
