using TelviNix.Mobile;
using TelviNix.Mobile.Models;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// The signed-in user's session (AuthenticationSession): when it still lets the user work, and how
/// long a chosen truck or trip stays chosen.
/// </summary>
public class AuthenticationSessionTests
{
    [Theory]
    [InlineData(UserType.ClientUser, 7, "token", 60, 3, true)]
    [InlineData(UserType.ClientUser, 7, "token", -1, 3, false)]
    [InlineData(UserType.ClientUser, 7, "token", 60, null, false)]
    [InlineData(UserType.FotUser, 7, "token", 60, null, true)]
    [InlineData(UserType.ClientUser, 0, "token", 60, 3, false)]
    [InlineData(UserType.ClientUser, 7, "", 60, 3, false)]
    [InlineData(UserType.NotSet, 7, "token", 60, 3, false)]
    public void A_session_is_valid_for_a_known_user_with_a_token_until_it_expires(UserType type, int userId, string token, int minutesLeft, int? location, bool valid)
    {
        var session = new AuthenticationSession
        {
            UserType = type, UserId = userId, Token = token, Expiration = DateTime.UtcNow.AddMinutes(minutesLeft), DefaultLocationTId = location
        };

        Assert.Equal(valid, session.IsValid);
    }

    [Fact]
    public void A_session_without_an_expiry_is_not_valid()
    {
        Assert.False(new AuthenticationSession { UserType = UserType.FotUser, UserId = 7, Token = "token" }.IsValid);
    }

    [Theory]
    [InlineData(15, true)]
    [InlineData(17, false)]
    public void A_chosen_truck_and_trip_are_dropped_sixteen_hours_after_they_were_chosen(int hoursAgo, bool kept)
    {
        var chosen = DateTime.UtcNow.AddHours(-hoursAgo);
        var session = new AuthenticationSession
        {
            Truck = new Truck { DateSelected = chosen },
            OrderTrip = new OrderTrip { DateSelected = chosen }
        };

        Assert.Equal(kept, session.Truck != null);
        Assert.Equal(kept, session.OrderTrip != null);
    }

    [Theory]
    [InlineData("Ann", "Lee", "Ann Lee")]
    [InlineData("Ann", "", "Ann")]
    [InlineData(null, "Lee", "Lee")]
    public void The_users_display_name_joins_the_names_present(string first, string last, string expected)
    {
        Assert.Equal(expected, new AuthenticationSession { FirstName = first, LastName = last }.UserDisplayName);
    }
}
