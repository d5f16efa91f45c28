using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.ViewModels;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Job: a bundle is made with the number of cylinders it holds (make bundle); a new cylinder
/// (add new) goes through the screens in Screens/AddAssetTests.
/// </summary>
[Collection(AppHostCollection.Name)]
public class AddNewTests
{
    private readonly AppHost app;

    public AddNewTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
    }

    private TAction Start<TAction>(int actionId, ActionSubType subType) where TAction : BaseAddNewAction
    {
        var action = app.Start<TAction>(actionId, subType, MobileViews.AssetDetails);
        action.SetActionData(ActionDataType.ProductCode, IoC.Resolve<ProductCodeRepository>().Get(3));
        action.CurrentTag = ScannedItem.WithTag("N5", EntryMethod.Scanned);
        action.CurrentSerialNumber = "sn 5";
        return action;
    }

    [Fact]
    public async Task ABundleIsSavedOnlyOnceTheNumberOfCylindersInItIsEntered()
    {
        using var server = new LoopbackHttps(_ => (200, """{"totalRows":0,"rows":[]}"""));
        app.Preferences.Hostname = server.Hostname;
        app.Reference(c => c.Insert(new CustomAssetInfoTypeTable { Id = CustomAssetInfoTypeIds.BundleQuantity, Name = "Bundle quantity", DataType = (int)DataType.Integer }));
        var action = Start<MakeBundleAction>(30, ActionSubType.NotApplicable);
        // The bundle's form holds the quantity field.
        action.State.DynamicFormFields.Add(9, new DynamicFormFieldValue { CustomAssetInfoTypeId = CustomAssetInfoTypeIds.BundleQuantity });
        var screen = HostDouble<IReviewBundleOrPackDetailsAdapter>.Create().With("Action", action);
        _ = new ReviewBundleOrPackDetailsController(screen.Instance);
        await screen.Run("InitializeAsync");
        Assert.False(screen.Get<bool>("CanContinue"));

        screen.Get<CustomAssetInfoField>("ContainedAssetQuantityField").Input.Value = "6";
        await screen.Run("Next");

        Assert.True(screen.Get<bool>("CanContinue"));
        Assert.Equal("6", AppHost.Restore<MakeBundleAction>(Assert.Single(app.QueuedRecords)).BundleQuantity);
    }
}
