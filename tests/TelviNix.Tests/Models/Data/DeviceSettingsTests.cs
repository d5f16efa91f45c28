using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using Xunit;

namespace TelviNix.Tests.Models.Data;

/// <summary>
/// Job: the app runs under the settings the server put in the reference database (its
/// "deviceConfig" entry), e.g. the currencies offered for payments and orders.
/// </summary>
[Collection(LocalDatabasesCollection.Name)]
public class DeviceSettingsTests
{
    [Fact]
    public void SettingsAndCurrenciesComeFromTheReferenceDatabase()
    {
        using var databases = new LocalDatabases("""{"PaymentCurrencies":"EUR,XYZ,USD","ActionIdsToDisableDynamicFormsFor":"3|x|17","MinutesToWaitBeforeSyncingDeferredRecords":0}""");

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
