using System.Globalization;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing the manifest of what is on the truck (TruckLoadInventoryAction through
/// ThermalTruckManifestService and TruckManifestTagValueRetriever).
/// </summary>
[Collection(AppHostCollection.Name)]
public sealed class TruckManifestTests : IDisposable
{
    private const string Template =
        "{HEAD}{TRUCK|0|10|L}{DRIVERNAME|10|10|L}{CR|1}{/HEAD}" +
        "{BODY}{TruckInventoryLineItems}{ProductCode|0|8|L}{FullCylinders|8|3|R}{EmptyCylinders|11|3|R}{FullWeight|14|10|R}{CR|1}{/TruckInventoryLineItems}" +
        "{CylinderTotal|0|5|L}{WeightTotal|5|12|R}{CR|1}{/BODY}";

    private readonly AppHost host;
    private readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public TruckManifestTests(AppHost host)
    {
        this.host = host;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
    }

    public void Dispose() => CultureInfo.CurrentCulture = culture;

    private TruckLoadInventoryAction Manifest(string template, params TruckLoadInventoryLineItem[] items)
    {
        host.Reset(new DeviceConfig { ThermalTruckManifestTemplate = template });
        var session = host.SignIn();
        session.InventoryLocation = new Location { TId = 55, MId = "TRK-1" };
        host.Preferences.AuthenticationSession = session;
        host.Reference(c =>
        {
            c.Insert(new UnitOfMeasureTable { Id = 1, Code = "lb", TypeId = 2, IsDefault = true });
            c.Insert(new LocationTable { Id = 3, Str = "BR-3", Name = "Branch 3" });
        });
        return new TruckLoadInventoryAction(MobileAction.PrintTruckLoadInventoryAction, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            LineItems = items.ToList()
        };
    }

    private static TruckLoadInventoryLineItem Item(int productId, string name, decimal quantity, bool empty = false, string guide = "122",
        decimal packQuantity = 0, string reportableQuantity = null) => new()
    {
        ProductCodeId = productId, ProductCodeName = name, QuantityOnTruck = quantity, IsEmpty = empty, ErGuideNumber = guide,
        ProperShippingName = guide, UnitFullWeight = 20, UnitEmptyWeight = 10, ProductCodePackQuantity = packQuantity,
        ReportableQuantity = reportableQuantity
    };

    [Fact]
    public void The_manifest_groups_the_load_by_hazard_row_with_cylinder_counts_weights_and_totals()
    {
        var action = Manifest(Template,
            Item(1, "OX", 3), Item(2, "OXE", 2, empty: true), Item(3, "NI", 1, guide: "121", packQuantity: 6),
            new TruckLoadInventoryLineItem { ProductCodeId = 9, ProductCodeName = "VALVE", QuantityOnTruck = 4, IsHardGood = true });

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        var rows = job.ZplFields();
        Assert.Equal(new[]
        {
            "TRK-1     Ann Lee", "NI        6  0  20.00 lb", "OX,OXE    3  2  60.00 lb", "11      100.00 lb"
        }, rows);
    }

    [Theory]
    [InlineData("5", "RQ")]
    [InlineData("6", "")]
    [InlineData("many", "")]
    public void A_row_is_flagged_RQ_when_its_cylinders_reach_the_reportable_quantity(string reportableQuantity, string expected)
    {
        var action = Manifest("{BODY}{TruckInventoryLineItems}{ReportableQuantity|0|2|L}{LITERAL|3|1|L|x}{CR|1}{/TruckInventoryLineItems}{/BODY}",
            Item(1, "OX", 3, reportableQuantity: reportableQuantity), Item(2, "OXE", 2, empty: true, reportableQuantity: reportableQuantity));

        var row = action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra)[0].StringData.Split("\r\n")[1];

        Assert.Equal($"^FO0,72^FD{expected,-2} x^FS", row);
    }
}
