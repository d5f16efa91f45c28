using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing the receipt of a delivery (DeliveryAction through ThermalDeliveryReceiptService,
/// DeliveryReceiptTemplateDocumentFactory, DeliveryReceiptTemplateDocumentPopulator and the delivery
/// tag values).
/// </summary>
[Collection(AppHostCollection.Name)]
public class DeliveryReceiptTests(AppHost host)
{
    private const string Template =
        "{HEAD}{HOLDERNAME|0|20|L}{CR|1}{/HEAD}" +
        "{BODY}{DeliveredAssets}{SECTIONHEADER|0|20|L|DELIVERED}{SECTIONHEADERCR|1}{AssetBarcode|0|6|L}{AssetProductCode|6|8|L}{CR|1}{/DeliveredAssets}" +
        "{ReturnedAssets}{SECTIONHEADER|0|20|L|RETURNED}{SECTIONHEADERCR|1}{AssetBarcode|0|6|L}{AssetProductCode|6|8|L}{CR|1}{/ReturnedAssets}" +
        "{LITERAL|0|4|L|OUT}{TotalDeliveredAssetCount|4|3|R}{LITERAL|8|3|L|IN}{TotalReturnedAssetCount|11|3|R}{CR|1}" +
        "{SIGNERNAME|0|20|L}{CR|1}{/BODY}";

    private static readonly ProductCode Oxygen = new() { Id = 1, Name = "OX300" };
    private static readonly ProductCode Nitrogen = new() { Id = 2, Name = "NI200" };

    private DeliveryAction Delivery(string template, params (string Tag, ProductCode Product, bool Ship)[] assets)
    {
        host.Reset(new DeviceConfig { PrintingDeliveryReceiptTemplate_V3 = template });
        host.SignIn();
        var action = new DeliveryAction(new MobileAction { TId = 1, Name = "Deliver" }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            Holder = new Holder { MId = "C-1", Name = "Acme Gas" },
            SignersName = "Bob"
        };
        action.State.Assets.AddRange(assets.Select(a => new AssetEntry { Tag = new Tag { Value = a.Tag }, ProductCode = a.Product, IsShip = a.Ship }));
        return action;
    }

    [Fact]
    public void The_receipt_shows_the_customer_the_assets_each_way_their_counts_and_the_signer()
    {
        var action = Delivery(Template, ("T-1", Oxygen, true), ("T-2", Oxygen, true), ("T-9", Nitrogen, false));

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        var rows = job.ZplFields();
        Assert.Equal(new[]
        {
            "Acme Gas", "DELIVERED", "T-1   OX300", "T-2   OX300", "RETURNED", "T-9   NI200", "OUT   2 IN   1", "Signer name: Bob"
        }, rows);
    }

    [Fact]
    public void The_receipt_text_is_kept_with_the_record_before_it_is_saved_without_a_section_for_a_direction_with_no_assets()
    {
        var action = Delivery(Template, ("T-1", Oxygen, true));

        action.BeforeSave();

        Assert.Contains("T-1   OX300", action.CachedFormattedPrintContent);
        Assert.DoesNotContain("RETURNED", action.CachedFormattedPrintContent);
        Assert.Contains("OUT   1 IN   0", action.CachedFormattedPrintContent);
    }

    [Fact]
    public void A_logo_in_the_template_is_left_out_when_the_branch_has_no_receipt_logo()
    {
        var action = Delivery("{HEAD}{LOGO|0|0|0}{HOLDERNAME|0|20|L}{CR|1}{/HEAD}{BODY}{SIGNERNAME|0|20|L}{CR|1}{/BODY}", ("T-1", Oxygen, true));

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        Assert.Equal(new[] { "Acme Gas", "Signer name: Bob" }, job.ZplFields());
    }

    [Fact]
    public void Without_a_receipt_template_the_record_keeps_no_receipt_text()
    {
        var action = Delivery(null, ("T-1", Oxygen, true));

        action.BeforeSave();

        Assert.False(action.IsThermalReceiptPrintingEnabled);
        Assert.Null(action.CachedFormattedPrintContent);
    }

    [Theory]
    [InlineData(3, "BRANCH 3")]
    [InlineData(4, "Acme Gas")]
    public void A_template_override_assigned_to_the_home_location_replaces_only_the_sections_it_sets(int assignedLocation, string expectedFirstRow)
    {
        var action = Delivery(Template, ("T-1", Oxygen, true));
        host.Reference(c =>
        {
            c.Insert(new DeliveryReceiptTemplateOverrideTable { Id = 1, Content = "{HEAD}{LITERAL|0|10|L|BRANCH 3}{CR|1}{/HEAD}" });
            c.Execute("insert into DeliveryReceiptTemplateOverrideAssignedLocations values (1, ?)", assignedLocation);
        });

        action.BeforeSave();

        var rows = action.CachedFormattedPrintContent.Split(Environment.NewLine).Select(l => l.TrimEnd()).ToList();
        Assert.Equal(expectedFirstRow, rows[0]);
        Assert.Contains("T-1   OX300", rows);
    }
}
