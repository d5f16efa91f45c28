using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Models.Data;
using Xunit;

namespace TelviNix.Tests.Models.Localization;

/// <summary>
/// Job: text shown to the user (e.g. a server's error message) is worded with the customer's own
/// terms from the reference database, in the case the text asks for.
/// </summary>
[Collection(LocalDatabasesCollection.Name)]
public class TermLookupTests : IDisposable
{
    private readonly LocalDatabases databases = new();

    public TermLookupTests()
    {
        databases.Reference(c =>
        {
            c.Insert(new TermLookupTable { Key = "truck", Value = "lorry" });
            c.Insert(new TermLookupTable { Key = "cylinder", Value = "gas bottle" });
        });
    }

    public void Dispose() => databases.Dispose();

    [Fact]
    public void MessageIsWordedWithTheCustomersTerms()
    {
        var terms = IoC.Resolve<ITermLookupService>();

        Assert.Equal("The lorry holds no Gas Bottle.", terms.Replace("The {{truck}} holds no {{Cylinder}}."));
    }

    [Theory]
    [InlineData("{{TRUCK}}", "LORRY")]
    [InlineData("{{Truck}}", "Lorry")]
    [InlineData("{{truck}}", "lorry")]
    [InlineData("{{Fork lift}}", "Fork Lift")]
    [InlineData("{{fork lift}}", "fork lift")]
    [InlineData("{{}} and {truck}", "{{}} and {truck}")]
    [InlineData("", "")]
    public void TermCaseSetsTheCaseOfTheWording(string text, string expected)
    {
        Assert.Equal(expected, IoC.Resolve<ITermLookupService>().Replace(text));
    }
}
