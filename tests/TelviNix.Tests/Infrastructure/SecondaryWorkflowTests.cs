using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// The follow-up workflows an action opens (adding a new asset, entering quantities, maintenance
/// items): which of their screens apply, and what they hand back (SecondaryWorkflow and its
/// secondary actions).
/// </summary>
[Collection(AppHostCollection.Name)]
public class SecondaryWorkflowTests(AppHost host)
{
    private static SecondaryWorkflow Workflow(SecondaryWorkflowType type, params MobileViews[] views) =>
        new() { WorkflowType = type, Views = views };

    [Theory]
    [InlineData(OwnedByCustomerType.Required, OwnershipTypes.CustomerOwned, true)]
    [InlineData(OwnedByCustomerType.Optional, OwnershipTypes.CompanyOwned, false)]
    [InlineData(OwnedByCustomerType.Disabled, OwnershipTypes.CustomerOwned, false)]
    public void A_new_asset_asks_for_its_owning_customer_only_when_customer_owned_and_the_device_allows(
        OwnedByCustomerType setting, OwnershipTypes ownership, bool asked)
    {
        host.Reset(new DeviceConfig { OwnerHolderSetting = setting });
        var workflow = Workflow(SecondaryWorkflowType.SecondaryAddNew, MobileViews.SecondarySelectProductCode, MobileViews.SecondarySelectOwnedByHolder);
        workflow.SetData(SecondaryWorkflow.OwnershipDataKey, new Ownership { OwnershipTypeId = ownership });

        Assert.Equal(asked, workflow.IsViewValid(MobileViews.SecondarySelectOwnedByHolder));
        Assert.Equal(!asked, workflow.IsLastView(MobileViews.SecondarySelectProductCode));
    }

    [Theory]
    [InlineData(true, 2, true, true)]
    [InlineData(false, 2, true, false)]
    [InlineData(true, 0, true, false)]
    [InlineData(true, 2, false, false)]
    public void Maintenance_items_collect_lot_numbers_only_for_shipped_lot_tracked_hard_goods(bool lotTracked, int shipQuantity, bool captureEnabled, bool collects)
    {
        host.Reset();
        var workflow = Workflow(SecondaryWorkflowType.MaintenanceAddHardGoods, MobileViews.SelectProductQuantity, MobileViews.EnterLotQuantity);
        workflow.SetData("HardGoodProductCode", new HardGoodProductCode { IsLotNumberRequiredDuringMaintenanceWorkOrder = lotTracked });
        workflow.SetData("ShipQuantity", (decimal)shipQuantity);
        workflow.SetData("LotNumberCaptureEnabled", captureEnabled);

        Assert.Equal(collects, workflow.IsViewValid(MobileViews.EnterLotQuantity));
    }

    [Theory]
    [InlineData(true, false, true, false)]
    [InlineData(true, true, false, true)]
    [InlineData(false, false, true, true)]
    public void The_volume_screen_follows_the_options_before_the_product_code(bool hasOptions, bool optionsRequireVolume, bool productRequiresVolume, bool shown)
    {
        host.Reset();
        var workflow = Workflow(SecondaryWorkflowType.DeliveryEnterQuantity, MobileViews.EnterNotScannedVolume);
        if (hasOptions) workflow.SetData(workflow.WorkflowOptionsKey, new DeliveryEnterQuantityOptions { VolumeRequired = optionsRequireVolume });
        workflow.SetData(nameof(ProductEntryResult), new ProductEntryResult
        {
            NotScannedEntryResult = new NotScannedEntryResult
            {
                Assets = [new NotScannedAssetEntry { IsShip = true, Quantity = 2, ProductCode = new ProductCode { IsVolumeRequiredDuringDelivery = productRequiresVolume } }]
            }
        });

        Assert.Equal(shown, workflow.IsViewValid(MobileViews.EnterNotScannedVolume));
        Assert.False(Workflow(SecondaryWorkflowType.DeliveryEnterQuantity).IsViewValid(MobileViews.EnterNotScannedVolume));
    }

    [Theory]
    [InlineData(true, true, true)]
    [InlineData(false, true, false)]
    [InlineData(true, false, false)]
    public void Delivered_quantities_collect_lot_numbers_only_with_paperless_delivery_and_a_lot_tracked_product(bool paperless, bool lotTracked, bool collects)
    {
        host.Reset(new DeviceConfig { IsPaperlessDeliveryFeatureEnabled = paperless });
        AppData.CurrentAction = new DeliveryAction(new MobileAction { TId = 1 }, new ActionConfig { Steps = [] }, null, new NoOpGeolocationService());
        var workflow = Workflow(SecondaryWorkflowType.DeliveryEnterQuantity, MobileViews.EnterLotQuantity);
        workflow.SetData("NsProductCode", new ProductCode { IsLotNumberRequiredDuringDelivery = lotTracked });
        workflow.SetData("LotNumberCaptureEnabled", true);
        workflow.SetData("ShipQuantity", 3m);
        workflow.SetData("NotScannedQuantity", 3m);

        Assert.Equal(collects, workflow.IsViewValid(MobileViews.EnterLotQuantity));
    }

    [Fact]
    public void A_workflow_hands_back_what_its_current_screen_produced()
    {
        var workflow = Workflow(SecondaryWorkflowType.ProductSelectQuantity, MobileViews.SelectProductQuantity);
        workflow.CurrentView = MobileViews.SelectProductQuantity;
        workflow.SetViewResult(MobileViews.SelectProductQuantity, "3 x OX300");

        Assert.Equal("3 x OX300", workflow.GetResult());
        Assert.Null(Workflow(SecondaryWorkflowType.ClassifyAsset).GetViewResult<string>(MobileViews.SelectProductQuantity));
    }

    [Fact]
    public void Nested_workflows_return_to_the_one_that_opened_them()
    {
        host.Reset();
        var outer = Workflow(SecondaryWorkflowType.DeliveryAddLineItem);
        var inner = Workflow(SecondaryWorkflowType.SecondaryAddNew);

        AppData.CurrentSecondaryWorkflow = outer;
        AppData.CurrentSecondaryWorkflow = inner;
        Assert.Same(inner, AppData.CurrentSecondaryWorkflow);

        AppData.CurrentSecondaryWorkflow = null;
        Assert.Same(outer, AppData.CurrentSecondaryWorkflow);
        AppData.CurrentSecondaryWorkflow = null;
        AppData.CurrentSecondaryWorkflow = null;
        Assert.Null(AppData.CurrentSecondaryWorkflow);
    }
}
