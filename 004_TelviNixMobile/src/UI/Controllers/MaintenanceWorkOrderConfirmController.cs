/*
 * Runs the confirmation step of a maintenance work order: it binds the signer's name and signature
 * to the screen, shows the order summary and line items, and hands completion to the shared
 * maintenance order service. Initialization sets up the signature controls first. It then
 * refreshes the server line items before combining them for the grid. Every signer-name edit
 * writes to the action and the signature component, revalidates and saves crash recovery. Whether
 * a signature is required comes from device configuration, and that same rule gates both the
 * continue flag and moving to the next step.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class MaintenanceWorkOrderConfirmController(IMaintenanceWorkOrderConfirmAdapter adapter)
    : BaseActionController<IMaintenanceWorkOrderConfirmAdapter, MaintenanceWorkOrderAction,
        MaintenanceWorkOrderConfirmController>(adapter)
{
    /// <summary>
    /// Guards against running signature setup twice, which would create a second input and rebind
    /// the adapter.
    /// </summary>
    private bool isSignatureInitialized;
    private Input<string> signersNameInput;
    private readonly DeviceConfig deviceConfig =
        IoC.Resolve<IDeviceConfigManager>().Current;
    private readonly IEventTracker eventTracker =
        IoC.Resolve<IEventTracker>();
    private readonly IGeolocationService geolocationService =
        IoC.Resolve<IGeolocationServiceFactory>().Create();
    private readonly IPreferencesManager preferencesManager =
        IoC.Resolve<IPreferencesManager>();

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        InitializeSignatureControls();

        Adapter.SummaryComponent.HolderFullName = Action.Order.HolderName.HasValue() ? Action.Order.HolderName : LocalizableStrings.HolderNameInHouse;
        Adapter.SummaryComponent.OrderNumber = Action.Order.OrderNumber;
        Adapter.SummaryComponent.ShowCustomer = true;

        Adapter.AssetGridComponent.ShowShipTotalQuantities = false;
        Adapter.AssetGridComponent.ShowTotalPrices = false;
        Adapter.AssetGridComponent.ItemsSelectable = false;
        // Server line items are updated before the combined list is built, so the grid shows
        // merged data.
        await Action.UpdateServerLineItems(Adapter);
        var combinedLineItems = Action.GetCombinedOrderLineItemData();
        Adapter.AssetGridComponent.LineItems = combinedLineItems;

        Adapter.CompleteOrder = async () => await CompleteOrder();

        // Runs once so the continue flag reflects whatever name and signature the action already
        // holds.
        Validate();
    }

    private async Task CompleteOrder()
    {
        await MaintenanceOrderService.CompleteOrder(Adapter, Action, ServerConfig, preferencesManager, eventTracker,
            geolocationService, true);
    }

    private void InitializeSignatureControls()
    {
        if (isSignatureInitialized)
        {
            return;
        }

        isSignatureInitialized = true;

        // Seeded with the action's current name, so a restored name appears in the field.
        signersNameInput = new Input<string>(Action.SignersName, name =>
        {
            Action.SignersName = name;
            Adapter.SignatureComponent.SignersName = name;
            Validate();
            SaveCrashRecovery();
        });

        // Hidden hides the signature controls; Required shows them and marks the name as required;
        // any other option shows them unmarked.
        Adapter.ShowSignatureControls = deviceConfig.MaintenanceWorkOrderCollectSignature != FeatureTristateOptions.Hidden;
        Adapter.ShowSignerNameRequired = deviceConfig.MaintenanceWorkOrderCollectSignature == FeatureTristateOptions.Required;
        Adapter.SignersName = signersNameInput;
        Adapter.SignatureComponent.SignatureData = Action.SignatureData;
        Adapter.SignatureComponent.PromptText = SignaturePrompt;
    }

    private string SignaturePrompt => !signersNameInput.Value.HasValue() 
        ? LocalizableStrings.EnterSignersNameFirst 
        : LocalizableStrings.TapHereToSign;

    protected void Validate()
    {
        // Signing stays disabled until a non-empty signer name exists.
        Adapter.SignatureComponent.CanSign = Action.SignersName.HasValue();
        Adapter.SignatureComponent.PromptText = SignaturePrompt;
        
        Adapter.CanContinue = IsValid();
    }

    private bool IsValid()
    {
        // When signatures are not Required, the screen is always valid, even unsigned; when
        // Required, both a name and a signature are needed.
        return deviceConfig.MaintenanceWorkOrderCollectSignature != FeatureTristateOptions.Required || 
               HasSignerNameAndSignature();
    }

    private bool HasSignerNameAndSignature()
    {
        return Action.SignersName.HasValue() && Action.HasSignature;
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        // The input is null until signature setup has run, so it is only synced once it exists.
        if (signersNameInput != null)
        {
            signersNameInput.Value = Action.SignersName;
        }

        Validate();
    }

    protected override bool ValidateNext()
    {
        return IsValid();
    }
}
