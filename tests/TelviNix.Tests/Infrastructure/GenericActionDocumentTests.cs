using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Printing the document of a server-configured action from the action's own template
/// (GenericAction through ThermalGenericActionDocumentService and GenericActionTagValueRetriever).
/// </summary>
[Collection(AppHostCollection.Name)]
public class GenericActionDocumentTests(AppHost host)
{
    [Fact]
    public void The_document_lists_the_actions_assets_by_product_code_with_the_chosen_values()
    {
        host.Reset();
        host.SignIn();
        var action = new GenericAction(new MobileAction
        {
            TId = 50001, Name = "Inspect",
            PrintTemplate = "{HEAD}{HOLDERNAME|0|10|L^||^LITERAL|0|10|L|no holder}{CR|1}{/HEAD}" +
                            "{BODY}{Items}{AssetProductCode|0|6|L}{AssetBarcode|6|6|L}{CR|1}{/Items}{/BODY}"
        }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService());
        action.State.Assets.Add(new AssetEntry { Tag = new Tag { Value = "T-2" }, ProductCode = new ProductCode { Name = "OX" } });
        action.State.Assets.Add(new AssetEntry { Tag = new Tag { Value = "T-1" }, ProductCode = new ProductCode { Name = "AR" } });

        var job = Assert.Single(action.GetThermalPrinterReceiptPrintJobs(PrinterLanguage.Zebra));

        var rows = job.ZplFields();
        Assert.Equal(new[] { "no holder", "AR    T-1", "OX    T-2" }, rows);
    }
}
