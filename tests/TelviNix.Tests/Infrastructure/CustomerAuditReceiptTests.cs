using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing the receipt of a customer audit (CustomerAuditAction through
/// ThermalCustomerAuditReceiptService, CustomerAuditReceiptTemplateDocumentPopulator and its tag values).
/// </summary>
[Collection(AppHostCollection.Name)]
public class CustomerAuditReceiptTests(AppHost host)
{
    [Fact]
    public void The_receipt_shows_the_customer_the_counted_quantity_of_each_product_and_the_signer()
    {
        host.Reset(new DeviceConfig
        {
            PrintingCustomerAuditReceiptTemplate = "{HEAD}{HOLDERSTR|0|20|L}{CR|1}{/HEAD}{BODY}{Items}{PCode|0|8|L}{ItemQuantity|8|3|R}{CR|1}{/Items}{SIGNERNAME|0|20|L}{CR|1}{/BODY}"
        });
        host.SignIn();
        var oxygen = new ProductCode { Id = 1, Name = "OX300" };
        var action = new CustomerAuditAction(new MobileAction { TId = 80 }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService())
        {
            PrimaryHolderSelection = new Holder { Name = "Acme", MId = "42" },
            SignersName = "Bob"
        };
        action.State.Assets.Add(new AssetEntry { Tag = new Tag { Value = "T-1" }, ProductCode = oxygen });
        action.State.Assets.Add(new AssetEntry { Tag = new Tag { Value = "T-2" }, ProductCode = oxygen });
        action.State.NotScannedAssets.Add(new NotScannedAssetEntry { ProductCode = new ProductCode { Id = 2, Name = "NI200" }, Quantity = 3 });

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        var rows = job.ZplFields();
        Assert.Equal(new[] { "Acme (42)", "NI200     3", "OX300     2", "Signer name: Bob" }, rows);
    }
}
