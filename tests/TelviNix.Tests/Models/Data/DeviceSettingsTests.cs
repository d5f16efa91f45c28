using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: the app runs under the settings the server put in the reference database (its
/// "deviceConfig" entry), e.g. the currencies offered for payments and orders.
/// </summary>
[Collection(AppHostCollection.Name)]
public class DeviceSettingsTests
{
    private readonly AppHost host;

    public DeviceSettingsTests(AppHost host)
    {
        this.host = host;
    }

    [Fact]
    public void SettingsAndCurrenciesComeFromTheReferenceDatabase()
    {
        host.Reset("""{"PaymentCurrencies":"EUR,XYZ,USD","ActionIdsToDisableDynamicFormsFor":"3|x|17","MinutesToWaitBeforeSyncingDeferredRecords":0}""");

        var settings = IoC.Resolve<IDeviceConfigManager>().Current;
        var payments = CurrencyConfiguration.PaymentCurrencies;
        var orders = CurrencyConfiguration.OrderCurrencies;

        Assert.Equal(new[] { 3, 17 }, settings.DisabledDynamicFormActionIds);
        Assert.True(settings.ClientRequiresUserInputToReleaseDeferredRecords);
        Assert.Equal(new[] { "EUR", "USD" }, payments.CurrenciesAllowed.Select(c => c.IsoSymbol));
        Assert.Equal("EUR", payments.DefaultCurrency.IsoSymbol);
        Assert.True(payments.ClientUsesMultipleCurrencies);
        Assert.Equal("USD", orders.DefaultCurrency.IsoSymbol);
        Assert.False(orders.ClientUsesMultipleCurrencies);
    }
}
