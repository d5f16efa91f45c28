using System.Globalization;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing the receipt of the payments a driver hands in (RecentPaymentsAction through
/// ThermalRecentPaymentsReceiptService, RecentPaymentsTemplateDocumentPopulator and its tag values).
/// </summary>
[Collection(AppHostCollection.Name)]
public sealed class RecentPaymentsReceiptTests : IDisposable
{
    private const string Template =
        "{HEAD}{LITERAL|0|20|C|PAYMENTS}{CR|1}{DRIVERNAME|0|20|L}{CR|1}{/HEAD}" +
        "{BODY}{CompletedPayments}{SECTIONHEADER|0|20|L|-- all --}{SECTIONHEADERCR|1}{PaymentMethod|0|6|L}{PaymentAmount|8|8|R}{CR|1}{/CompletedPayments}" +
        "{CompletedCheckPayments}{SECTIONHEADER|0|20|L|-- checks --}{SECTIONHEADERCR|1}{PaymentCheckNumber|0|6|L}{CR|1}{/CompletedCheckPayments}" +
        "{LITERAL|0|6|L|TOTAL}{CompletedPaymentsGrandTotal|8|8|R}{CR|1}{/BODY}";

    private static readonly Currency Dollar = new("USD", "$", "US Dollar");

    private readonly AppHost host;
    private readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public RecentPaymentsReceiptTests(AppHost host)
    {
        this.host = host;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
    }

    public void Dispose() => CultureInfo.CurrentCulture = culture;

    private RecentPaymentsAction Action(string template, params CompletedPayment[] payments)
    {
        host.Reset(new DeviceConfig { PrintingRecentPaymentsTemplate = template });
        host.SignIn();
        return new RecentPaymentsAction(new MobileAction { TId = -3 }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            SelectedPayments = payments.ToList()
        };
    }

    private static CompletedPayment Paid(PaymentMethod method, decimal amount, string checkNumber = null) =>
        new() { PaymentMethod = method, MonetaryAmount = new MonetaryAmount { Value = amount, Currency = Dollar }, CheckNumber = checkNumber };

    [Fact]
    public void The_receipt_lists_each_payment_the_checks_and_the_total_for_a_zebra_printer()
    {
        var action = Action(Template, Paid(PaymentMethod.Cash, 10m), Paid(PaymentMethod.Check, 5.5m, "1234"));

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        var rows = job.ZplFields();
        Assert.Equal(new[]
        {
            "      PAYMENTS", "Ann Lee", "-- all --", "Cash      $10.00", "Check      $5.50", "-- checks --", "1234", "TOTAL     $15.50"
        }, rows);
    }

    [Fact]
    public void A_payment_section_with_nothing_to_list_leaves_out_its_header_too()
    {
        var action = Action(Template, Paid(PaymentMethod.Cash, 3m));

        var text = action.CreateTextOnlyThermalReceipt();

        Assert.DoesNotContain("-- checks --", text);
        Assert.Contains("TOTAL      $3.00", text);
    }

    [Fact]
    public void A_later_tag_stands_in_when_the_first_one_has_no_value()
    {
        var action = Action("{BODY}{CompletedPayments}{PaymentCheckNumber|0|8|L^||^LITERAL|0|8|L|no check}{CR|1}{/CompletedPayments}{/BODY}",
            Paid(PaymentMethod.Cash, 1m), Paid(PaymentMethod.Check, 2m, "77"));

        var lines = action.CreateTextOnlyThermalReceipt().Split(Environment.NewLine).Select(l => l.TrimEnd());

        Assert.Equal(new[] { "no check", "77" }, lines.Take(2));
    }

    [Fact]
    public void Without_a_receipt_template_nothing_is_printed()
    {
        var action = Action(null, Paid(PaymentMethod.Cash, 1m));

        Assert.False(action.IsThermalReceiptPrintingEnabled);
        Assert.Empty(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));
    }

    private const string HtmlTemplate =
        "<h1>{{DriverName}}</h1><!-- {{CompletedPaymentsGrandTotal}} --><table>{{CompletedPayments}}{{ItemTemplate}}<tr><td>{{PaymentMethod}}</td>" +
        "<td>{{PaymentAmount}}</td><td>{{HolderName}}</td></tr>{{/ItemTemplate}}{{/CompletedPayments}}</table><p>{{Computed}}2 * 3{{/Computed}}</p>" +
        "{{DeviceOnly}}<i>copy</i>{{/DeviceOnly}}{{WebsiteOnly}}<b>web</b>{{/WebsiteOnly}}<ul>{{CompletedCheckPayments}}{{ItemTemplate}}<li>check</li>{{/ItemTemplate}}{{/CompletedCheckPayments}}</ul>";

    [Fact]
    public void The_html_receipt_repeats_a_row_per_payment_computes_values_and_keeps_device_only_parts()
    {
        host.Reset(new DeviceConfig { HtmlPrintingRecentPaymentsTemplate = HtmlTemplate });
        host.SignIn();
        var cash = Paid(PaymentMethod.Cash, 10m);
        cash.HolderName = "A&B {Co}";
        var action = new RecentPaymentsAction(new MobileAction { TId = -3 }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            SelectedPayments = [cash]
        };

        Assert.Equal("<h1>Ann Lee</h1><table><tr><td>Cash</td><td>$10.00</td><td>A&amp;B &#123;Co&#125;</td></tr></table><p>6</p><i>copy</i><ul></ul>",
            action.GetHtmlDocument());
        Assert.Contains("{{DeviceOnly}}<i>copy</i>{{/DeviceOnly}}{{WebsiteOnly}}<b>web</b>{{/WebsiteOnly}}", action.GetHtmlDocumentForSync());
    }
}
