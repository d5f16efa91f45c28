using TelviNix.Mobile;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Localization;

/// <summary>
/// Job: text shown to the user (e.g. a server's error message) is worded with the customer's own
/// terms from the reference database, in the case the text asks for.
/// </summary>
[Collection(AppHostCollection.Name)]
public class TermLookupTests
{
    private readonly AppHost host;

    public TermLookupTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        host.Reference(c =>
        {
            c.Insert(new TermLookupTable { Key = "truck", Value = "lorry" });
            c.Insert(new TermLookupTable { Key = "cylinder", Value = "gas bottle" });
        });
    }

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
