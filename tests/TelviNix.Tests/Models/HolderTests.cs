using TelviNix.Mobile.Models;
using Xunit;

namespace TelviNix.Tests.Models;

/// <summary>
/// Customers related through their parent (departments of one customer) may take each other's
/// cylinders without it counting as a transfer to a stranger.
/// </summary>
public class HolderTests
{
    private static readonly Holder Parent = new() { TId = 1, MId = "P" };

    [Theory]
    [InlineData(1, 0, 2, 1, true)]
    [InlineData(2, 1, 1, 0, true)]
    [InlineData(2, 1, 3, 1, true)]
    [InlineData(2, 1, 3, 0, false)]
    [InlineData(2, 0, 3, 0, false)]
    public void DepartmentsAreRelatedToTheirParentAndEachOther(int id, int parentId, int otherId, int otherParentId, bool expected)
    {
        var holder = new Holder { TId = id, ParentHolder = parentId == 0 ? null : Parent };
        var other = new Holder { TId = otherId, ParentHolder = otherParentId == 0 ? null : Parent };

        Assert.Equal(expected, holder.IsRelatedTo(other));
        Assert.False(holder.IsRelatedTo(null));
    }
}
