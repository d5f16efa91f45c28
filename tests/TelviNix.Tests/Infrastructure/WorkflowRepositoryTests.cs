using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Choosing the workflow of an action from the device config (BaseWorkflowRepository, ActionFactory)
/// and handing out secondary workflows.
/// </summary>
[Collection(AppHostCollection.Name)]
public class WorkflowRepositoryTests(AppHost host)
{
    private const int Delivery = 10, Unload = 20, Audit = 30, Simple = 40;

    private const string Workflows = """
        [
          { "ActionId": 10, "ActionType": "d1", "SubType": "StandardDelivery", "Steps": [] },
          { "ActionId": 10, "ActionType": "d2", "SubType": "StandardDeliveryScanAssetsFirst", "Steps": [] },
          { "ActionId": 10, "ActionType": "d3", "SubType": "PodDelivery", "Steps": [] },
          { "ActionId": 20, "ActionType": "u1", "SubType": "UnloadTruckOffline", "Steps": [] },
          { "ActionId": 20, "ActionType": "u2", "SubType": "UnloadTruckOnlineWithTripNumber", "Steps": [] },
          { "ActionId": 20, "ActionType": "u3", "SubType": "UnloadTruckOnlineWithReconciliation", "Steps": [] },
          { "ActionId": 30, "ActionType": "a1", "SubType": "CustomerAuditOffline", "Steps": [] },
          { "ActionId": 30, "ActionType": "a2", "SubType": "CustomerAuditOnline", "Steps": [] },
          { "ActionId": 40, "ActionType": "TelviNix.Mobile.UI.Actions.SimpleAction, 004_TelviNixMobile", "SubType": "NotApplicable",
            "Steps": [ "EnterAssets" ] }
        ]
        """;

    private const string SecondaryWorkflows = """
        [ { "WorkflowType": "SecondaryAddNew", "Views": [ "SecondarySelectProductCode", "SecondarySelectOwnedByHolder" ] } ]
        """;

    private BundledWorkflowRepository Repository(DeviceConfig config)
    {
        host.Reset(config);
        return new BundledWorkflowRepository(IoC.Resolve<IDeviceConfigManager>(), Workflows, SecondaryWorkflows);
    }

    [Fact]
    public void A_new_action_gets_the_type_and_steps_of_its_configured_workflow()
    {
        IoC.Register<IWorkflowRepository>(Repository(new DeviceConfig()));

        var action = ActionFactory.Create(new MobileAction { TId = Simple, Name = "Inspect" }, new NoOpGeolocationService());

        Assert.IsType<SimpleAction>(action);
        Assert.Equal(new[] { MobileViews.EnterAssets }, action.WorkflowSteps.Select(s => s.View));
        Assert.Equal(2, action.DataVersion);
        Assert.Equal("1.0", action.AppVersionOnCreate);
    }

    [Fact]
    public void The_bundled_workflows_make_every_mobile_action_on_its_first_step_and_every_started_secondary_workflow()
    {
        using var reader = new StreamReader(Android.App.Application.Context.Assets.Open("WorkflowConfig.json"));
        var configured = reader.ReadToEnd().DeserializeToObject<List<ActionConfig>>();
        var made = new List<ActionConfig>();
        void Make(int actionId, ActionSubType? subType = null)
        {
            var action = ActionFactory.Create(new MobileAction { TId = actionId, Name = "Action " + actionId }, new NoOpGeolocationService(), subType);
            var config = configured.Single(c => c.ActionId == actionId && c.SubType == action.SubType);
            Assert.Equal(config.ActionType, action.GetType().AssemblyQualifiedName!.Split(", Version")[0]);
            Assert.Equal(config.Steps.FirstOrDefault(), action.WorkflowSteps.FirstOrDefault()?.View ?? default);
            made.Add(config);
        }

        foreach (var deviceConfig in new[]
        {
            new DeviceConfig(),
            new DeviceConfig
            {
                HandoffSequence = 1, TruckLoadType = TruckLoadTypes.Online, VendorReceiveType = VendorReceiveTypes.GeneratedProductCode,
                ReclassifyAssetActionMode = ReclassifyAssetActionModes.ConnectedGenerateProductCodes, AddNewModeTAMobile7 = TAMobile7AddNewModes.GenericWithLookup,
                ReplaceBarcodeActionMode = ReplaceBarcodeActionModes.Online, FillActionTAMobile7 = TAMobile7FillActions.RackFill,
                CustomerAuditMode = CustomerAuditModes.Online, UseDetailedContainerActions = true, PrintLotLabelsActionMode = LotLabelPrintingMode.AllLotLabels
            },
            new DeviceConfig { IsPaperlessDeliveryFeatureEnabled = true, TruckLoadType = TruckLoadTypes.OnlineWithTripNumber, VendorReceiveType = VendorReceiveTypes.NormalWithOnlineLookup },
            new DeviceConfig { TruckLoadType = TruckLoadTypes.OnlineWithTripNumber, UseUnloadTruckReconciliation = true }
        })
        {
            host.Reset(deviceConfig);
            host.SignIn();
            Assert.IsType<AndroidWorkflowRepository>(IoC.Resolve<IWorkflowRepository>());
            configured.Select(c => c.ActionId).Distinct().ToList().ForEach(id => Make(id));
        }

        Make(MobileActionId.DeliverHardGoodsAction, ActionSubType.SimplePodDelivery);
        Make(49, ActionSubType.MaintenanceWithKeyFields);
        Assert.Equal(configured.Count, made.Distinct().Count());

        SecondaryWorkflowType[] notStarted = [SecondaryWorkflowType.DeliveryAddLineItem, SecondaryWorkflowType.DeliveryEnterQuantity,
            SecondaryWorkflowType.DeliveryComplaint, SecondaryWorkflowType.DeliveryServiceItemEntry];
        foreach (var type in Enum.GetValues<SecondaryWorkflowType>().Except(notStarted))
        {
            Assert.NotEmpty(IoC.Resolve<IWorkflowRepository>().GetSecondaryWorkflow(type).Views);
        }
    }

    [Fact]
    public void An_action_that_no_workflow_configures_is_refused()
    {
        IoC.Register<IWorkflowRepository>(Repository(new DeviceConfig()));

        Assert.Throws<TelviNix.Mobile.Infrastructure.Exceptions.InvalidActionException>(
            () => ActionFactory.Create(new MobileAction { TId = 99 }, new NoOpGeolocationService()));
    }

    [Theory]
    [InlineData(false, 1, "d1")]
    [InlineData(false, 0, "d2")]
    [InlineData(true, 1, "d3")]
    [InlineData(false, 2, null)]
    public void The_delivery_workflow_follows_paperless_delivery_and_the_handoff_sequence(bool paperless, int handoffSequence, string expectedType)
    {
        var repository = Repository(new DeviceConfig { IsPaperlessDeliveryFeatureEnabled = paperless, HandoffSequence = handoffSequence });

        Assert.Equal(expectedType, repository.GetWorkflowConfigFor(Delivery, null)?.ActionType);
    }

    [Theory]
    [InlineData(TruckLoadTypes.Offline, false, "u1")]
    [InlineData(TruckLoadTypes.Online, false, "u1")]
    [InlineData(TruckLoadTypes.OnlineWithTripNumber, false, "u2")]
    [InlineData(TruckLoadTypes.OnlineWithTripNumber, true, "u3")]
    public void The_unload_workflow_follows_the_truck_load_type_and_reconciliation(TruckLoadTypes loadType, bool reconciliation, string expectedType)
    {
        var repository = Repository(new DeviceConfig { TruckLoadType = loadType, UseUnloadTruckReconciliation = reconciliation });

        Assert.Equal(expectedType, repository.GetWorkflowConfigFor(Unload, null).ActionType);
    }

    [Theory]
    [InlineData(CustomerAuditModes.Online, true, "a2")]
    [InlineData(CustomerAuditModes.Online, false, "a1")]
    [InlineData(CustomerAuditModes.Offline, true, "a1")]
    public void An_online_audit_falls_back_to_the_offline_workflow_without_a_network(CustomerAuditModes mode, bool online, string expectedType)
    {
        var repository = Repository(new DeviceConfig { CustomerAuditMode = mode });
        host.Network.IsOnline = online;

        Assert.Equal(expectedType, repository.GetWorkflowConfigFor(Audit, null).ActionType);
    }

    [Fact]
    public void A_subtype_asked_for_is_given_whatever_the_device_config_says()
    {
        var repository = Repository(new DeviceConfig { HandoffSequence = 1 });

        Assert.Equal("d3", repository.GetWorkflowConfigFor(Delivery, ActionSubType.PodDelivery).ActionType);
    }

    [Fact]
    public void Without_installed_databases_no_device_dependent_workflow_is_chosen()
    {
        var repository = Repository(new DeviceConfig { HandoffSequence = 1 });
        File.Delete(Path.Combine(host.DataPath, "live.sqlite"));

        Assert.Null(repository.GetWorkflowConfigFor(Delivery, null));
    }

    [Fact]
    public void A_secondary_workflow_carries_its_options_and_a_valid_product_code_from_the_request()
    {
        var repository = Repository(new DeviceConfig());
        var options = new TelviNix.Mobile.UI.Controllers.Options.SelectProductForLoadOptions();
        var request = new SecondaryAddNewRequest { ProductCode = new ProductCode { Id = 5 } };

        var workflow = repository.GetSecondaryWorkflow(SecondaryWorkflowType.SecondaryAddNew, options, request);

        Assert.Same(options, workflow.GetData<object>(workflow.WorkflowOptionsKey));
        Assert.Equal(5, workflow.GetData<ProductCode>(nameof(ProductCode)).Id);
        Assert.False(workflow.IsViewValid(MobileViews.SecondarySelectProductCode));
        Assert.Null(repository.GetSecondaryWorkflow(SecondaryWorkflowType.SecondaryAddNew).GetData<ProductCode>(nameof(ProductCode)));
    }

    [Fact]
    public void An_invalid_product_code_in_the_request_leaves_the_product_code_view_in_the_workflow()
    {
        var repository = Repository(new DeviceConfig());

        var workflow = repository.GetSecondaryWorkflow(SecondaryWorkflowType.SecondaryAddNew, null,
            new SecondaryAddNewRequest { ProductCode = new ProductCode { Id = 0 } });

        Assert.Null(workflow.GetData<ProductCode>(nameof(ProductCode)));
        Assert.True(workflow.IsViewValid(MobileViews.SecondarySelectProductCode));
    }
}
