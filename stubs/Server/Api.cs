// Stand-in of the app's server: its services. Each public Handle method answers the request type it takes (see
// RouteTable); this part signs users in and out and hands out the databases, the other Api.*.cs parts answer the
// lookups and keep the records.
using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;
using ServiceStack.Text;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using ProductCodeTable = TelviNix.Mobile.Data.Tables.Live.ProductCodeTable;

namespace TelviNix.Server;

public sealed partial class Api
{
    private static readonly TimeSpan TokenLifetime = TimeSpan.FromHours(12);

    public Api(Store store)
    {
        Store = store;
    }

    public Store Store { get; }

    /// <summary>The signed-in user of the request being answered (null for signing in).</summary>
    internal User User { get; set; }

    /// <summary>The files of the multipart request being answered.</summary>
    internal List<IFormFile> UploadedFiles { get; set; } = new();

    /// <summary>The requests of this type that the app posted, in the order they came.</summary>
    public IEnumerable<T> Received<T>()
    {
        lock (Store)
        {
            return Store.Records.Where(r => r.Type == typeof(T).Name).Select(r => JsonSerializer.DeserializeFromString<T>(r.Json)).ToList();
        }
    }

    internal User Authenticate(string token)
    {
        var session = Store.Sessions.FirstOrDefault(s => s.Token == token);
        if (session == null || session.Expires < DateTime.UtcNow)
        {
            throw new ApiException(401, session == null ? "InvalidToken" : "ExpiredToken", "The session is not valid; sign in again.");
        }

        return Store.Users.Single(u => u.Id == session.UserId);
    }

    /// <summary>No user signs in through single sign-on here: every user name gets the password screen.</summary>
    public SingleSignOnDetailsResponse Handle(SingleSignOnDetailsRequest request) => new() { SingleSignOnEnabled = false };

    public BasicTokenResponse Handle(CreateBasicToken request)
    {
        var user = Store.Users.FirstOrDefault(u => u.UserName.Equals(request.UserName?.Trim(), StringComparison.OrdinalIgnoreCase))
            ?? throw new ApiException(401, "UserNotFound", "Unknown user name.");
        if (user.Password != request.Password)
        {
            throw new ApiException(401, "InvalidCredentials", "Invalid user name or password.");
        }

        var session = new Session
        {
            Token = NewToken(),
            LogoutToken = NewToken(),
            UserId = user.Id,
            Expires = DateTime.UtcNow.Add(TokenLifetime)
        };
        Store.Sessions.Add(session);
        return new BasicTokenResponse { Token = session.Token, LogoutToken = session.LogoutToken, SessionId = NewToken(), Expires = session.Expires };
    }

    /// <summary>There is no identity provider here whose tokens could be exchanged.</summary>
    public BasicTokenResponse Handle(CreateBasicTokenFromOAuth request) =>
        throw new ApiException(401, "InvalidCredentials", "Single sign-on is not offered.");

    public object Handle(ExpireToken request)
    {
        Store.Sessions.RemoveAll(s => s.LogoutToken == request.LogoutToken);
        return null;
    }

    public UserDetailsResult Handle(CurrentUserDetailsRequest request) => new()
    {
        TId = User.Id,
        AccountingUserId = User.AccountingUserId,
        FirstName = User.FirstName,
        LastName = User.LastName,
        Type = User.Type,
        DefaultLocation = User.DefaultLocationId.HasValue ? LocationReference(User.DefaultLocationId.Value) : null
    };

    /// <summary>
    /// Saves what the request changes (the user's working and inventory locations, delivery route, the trucks'
    /// delivery counters), then hands out the reference database of the servicing location.
    /// </summary>
    public byte[] Handle(MobileDatabaseSmartphoneReferenceRequest request)
    {
        var locationId = request.ServicingLocation ?? User.DefaultLocationId ?? throw new ApiException(400, "NoLocation", "No servicing location.");
        if (request.UpdateWorkingLocation)
        {
            User.DefaultLocationId = locationId;
        }

        if (request.UpdateInventoryLocation)
        {
            User.InventoryLocationId = request.NewInventoryLocationTId;
        }

        if (request.UpdateDeliveryRoute)
        {
            User.DeliveryRouteId = request.NewDeliveryRouteTId;
        }

        foreach (var update in request.CustomInfoToUpdate ?? [])
        {
            Store.CustomInfo.RemoveAll(c => c.TypeId == update.TypeId && c.ItemId == update.ItemId);
            Store.CustomInfo.Add(new() { Id = Store.NewId(), TypeId = update.TypeId, ItemId = update.ItemId, Value = update.Value });
        }

        return MobileDatabases.Reference(Store, User, locationId);
    }

    public byte[] Handle(MobileDatabaseSmartphoneLiveRequest request)
    {
        var locationId = request.ServicingLocation ?? User.DefaultLocationId ?? throw new ApiException(400, "NoLocation", "No servicing location.");
        if (request.UpdateWorkingLocation)
        {
            User.DefaultLocationId = locationId;
        }

        return MobileDatabases.Live(Store, locationId);
    }

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

    private LocationReference LocationReference(int id)
    {
        var location = Location(id);
        return new LocationReference { TId = id, MId = location?.Str, Name = location?.Name };
    }

    internal static ApiException NotFound(string what, object key) => new(404, "NotFound", $"No {what} {key}.");

    internal HolderTable Holder(int id) => id > 0 ? Store.Holders.FirstOrDefault(h => h.Id == id) : null;

    internal LocationTable Location(int id) => Store.Locations.FirstOrDefault(l => l.Id == id);

    internal ProductCodeTable ProductCode(int id) => Store.ProductCodes.FirstOrDefault(p => p.Id == id);

    internal AssetTable Asset(int id) => Store.Assets.FirstOrDefault(a => a.Id == id) ?? throw NotFound("asset", id);

    internal string Action(int id) => Store.MobileActions.FirstOrDefault(a => a.TId == id)?.Name;

    internal ProductCodeReference ProductCodeReference(int id)
    {
        var productCode = ProductCode(id);
        return new ProductCodeReference { TId = id, MId = productCode?.Name, Name = productCode?.Description };
    }
}
