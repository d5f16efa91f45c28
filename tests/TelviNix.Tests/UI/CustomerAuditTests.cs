using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Job: the driver audits the cylinders at a customer against what the server expects there, and
/// saves the audit once the server's audit data is still current.
/// </summary>
[Collection(AppHostCollection.Name)]
public class CustomerAuditTests
{
    private readonly AppHost app;

    public CustomerAuditTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3, holderId: 40);
    }

    /// <summary>
    /// Before saving, the server is asked whether other audits were recorded meanwhile: the audit
    /// data is fetched again when they were, and the audit is not saved when the check fails.
    /// </summary>
    [Theory]
    [InlineData(200, 71, 1, 3)]
    [InlineData(500, 70, 0, 2)]
    public async Task FoundCylindersAreCountedAgainstTheExpectedOnesAndTheAuditIsSavedWithCurrentData(int metadataStatus, int latestAuditRecord, int saved, int requests)
    {
        using var server = new LoopbackHttps(r => r.PathAndQuery.Contains("/metadata")
            ? (metadataStatus, $$"""{"auditRecordIds":[{{latestAuditRecord}}]}""")
            : (200, """{"totalRows":2,"auditRecordIds":[70],"rows":[{"assetId":11,"trackNum":"A1","productCode":{"tId":3,"mId":"OX20"},"quantity":1},{"assetId":12,"trackNum":"B2","productCode":{"tId":3,"mId":"OX20"},"quantity":1}]}"""));
        app.Preferences.Hostname = server.Hostname;
        var action = app.Start<CustomerAuditAction>(20, ActionSubType.CustomerAuditOnline, MobileViews.EnterAssets);
        var screen = HostDouble<IBaseAuditEnterAssetsAdapter>.Create().With("Action", action);
        action.PrimaryHolderSelection = new Holder { TId = 40, MId = "C40", Name = "Acme", IsLeaf = true };
        Assert.True(await action.TryRetrieveInitialAuditInfo(screen.Instance));
        _ = new CustomerAuditEnterAssetsController(screen.Instance);
        await screen.Run("InitializeAsync");

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);
        await screen.Run("Next");

        var lines = screen.Component<IEnterExpectedAssetsComponentAdapter>("EnterAssetsByProductComponent");
        Assert.Equal(LocalizableStrings.MissingAssetsDescriptionX0.FormatUsing(1m.ToCultureString()), lines.Get<string>("QuantityDescription"));
        Assert.Equal(saved, app.QueuedRecords.Count);
        Assert.Equal(requests, server.Requests.Count);
        Assert.Equal(saved == 1 ? [] : [LocalizableStrings.ServerErrorMessage], screen.Messages);
    }
}
