/*
 * String keys for app-wide stored data such as the current action, workflow stack, device lists,
 * results and login state. Readers and writers must use the same constant so they hit the same
 * entry, since the key text, not the constant name, is what is stored.
 */
namespace TelviNix.Mobile.Infrastructure;

public static class AppDataKeys
{
    public const string ApplicationConfig = "applicationConfig";
    public const string CurrentAction = "currentAction";
    /// <summary>
    /// Dotted key scoped under deliveryAction, unlike the flat keys around it.
    /// </summary>
    public const string DeliveryActionCanSelectTruck = "deliveryAction.canSelectTruck";
    public const string HomeControllerPageIndex = "homeControllerPageIndex";
    public const string InitializationState = "initializationState";
    public const string RecreateScreen = "recreateScreen";
    /// <summary>
    /// The stored key text is secondaryWorkflow, without the Stack suffix the constant name
    /// carries.
    /// </summary>
    public const string SecondaryWorkflowStack = "secondaryWorkflow";
    public const string BluetoothDevicesInRange = "bluetoothDevices";
    public const string TransferActionRequest = "transferActionRequest";
    public const string CaiTypeIds = "caiTypeIds";
    public const string RfidDevices = "rfidDevices";
    /// <summary>
    /// This key and the next two are PascalCase while most others are camelCase; the exact text is
    /// what is matched.
    /// </summary>
    public const string ModifiedTripOrders = "ModifiedTripOrders";
    public const string MaterialsLotsQuantities = "MaterialsLotsQuantities";
    public const string PushNotificationsRegistered = "PushNotificationsRegistered";
    public const string LastActionResult = "lastActionResult";
    public const string IsLoggingIn = "isLoggingIn";
}
