/*
 * Declares the interfaces through which screen logic drives platform views. The base IAdapter
 * covers lifecycle hooks, network events, progress indicators, dialogs, sounds and hardware scans.
 * Screen-specific adapters mostly expose write-only properties that the logic sets to push text,
 * visibility flags, inputs and callbacks into the view. Where a property has a getter, such as
 * FocusedInput, the analysis WarningMessage or SelectedItems, the logic can read state back.
 * Lifecycle members are delegates that the logic assigns, so the view controls when they are
 * invoked.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    /// <summary>
    /// Two list modes for audit assets: entered and missing.
    /// </summary>
    public enum AuditAssetListMode
    {
        Entered,
        Missing
    }

    /// <summary>
    /// Tag and SerialNumber are input fields, each with its own scan delegate. FocusedInput is the
    /// one member the logic can both read and write.
    /// </summary>
    public interface IAddNewEnterAssetsAdapter : IActionAdapter
    {
        Input<Models.ScannedItem> Tag { set; }
        string TagPlaceholder { set; }
        Func<Task> ScanTag { set; }
        Input<string> SerialNumber { set; }
        Func<Task> ScanSerialNumber { set; }
        string SerialNumberPlaceholder { set; }
        Action ViewDetails { set; }
        bool CanAddAsset { set; }
        string AssetCount { set; }
        Action AssetCountViewDetails { set; }
        Func<Task> AddAsset { set; }
        bool ShowSerialNumberRequiredIndicator { set; }
        EnterAssetsInputs FocusedInput { get; set; }
        string WarningMessage { set; }
        bool AllowManualInputForSerialNumber { set; }
    }

    public interface IAddNewMaintenanceServiceItemAdapter : ISecondaryWorkflowAdapter
    {
        IEditMaintenanceServiceItemComponentAdapter EditMaintenanceServiceItemComponent { get; }
    }

    /// <summary>
    /// The logic pushes EnteredAssets in as a List and reads the user's picks back through
    /// SelectedItems. AssetSelected is invoked by the view, and DeselectAllAssets clears the picks.
    /// </summary>
    public interface IAddNewViewDetailsAdapter : IModalAdapter, IFragmentAdapter
    {
        string Ownership { set; }
        string ProductCode { set; }
        string ProductCodeDescription { set; }
        string AssetCategory { set; }
        string AssetGroup { set; }
        string AssetType { set; }
        List<Models.AssetEntry> EnteredAssets { set; }
        bool ShowEnteredAssets { set; }
        IContextMenuComponentAdapter ContextMenuComponent { get; }
        IEnumerable<Models.AssetEntry> SelectedItems { get; }
        Action AssetSelected { set; }
        bool ShowAssetType { set; }

        void DeselectAllAssets();

        string ItemsHeader { set; }
        string ItemPropertiesHeader { set; }
    }

    public interface IAmendInventoryEnterQuantityAdapter : ISecondaryWorkflowAdapter
    {
        Action DecrementQuantity { set; }
        Action IncrementQuantity { set; }
        Input<string> AmendReason { set; }
        Input<string> QuantityOnTruck { set; }
        string ItemDescription { set; }
        string ProductCodeName { set; }
        string WarningMessage { set; }
        bool AmendReasonRequired { set; }
    }

    /// <summary>
    /// The view invokes QuantityChanged and SetQuantity with a decimal and the line item, and
    /// receives a decimal back from the logic.
    /// </summary>
    public interface IAmendTruckInventoryAdapter : IModalAdapter, IFragmentAdapter
    {
        Input<string> AmendReason { set; }
        Func<decimal, Models.TruckLoadAmendLineItem, decimal> QuantityChanged { set; }
        Func<decimal, Models.TruckLoadAmendLineItem, decimal> SetQuantity { set; }
        string WarningMessage { set; }
        bool AmendReasonRequired { set; }
    }

    /// <summary>
    /// Unlike most adapters here, WarningMessage can also be read. The boolean properties further
    /// down only toggle the visibility of sections.
    /// </summary>
    public interface IAnalysisDetailsAdapter : ISecondaryWorkflowAdapter
    {
        bool SetPassFailChecked { set; }
        string AnalyteTypeText { set; }
        string WarningMessage { get; set; }
        Action OnValidateAnalytePressed { set; }
        Action<bool> OnPassFailCheckChanged { set; }
        Input<string> UncertaintyInput { set; }
        Input<string> ValueInput { set; }

        ISearchableRowComponentAdapter AnalyteTypeAdapter { get; }
        ISearchableRowComponentAdapter ValueAdapter { get; }
        ISearchableRowComponentAdapter ValueUomAdapter { get; }
        ISearchableRowComponentAdapter InstrumentAdapter { get; }
        ISearchableRowComponentAdapter PrincipleAdapter { get; }

        bool ResultTextVisible { set; }
        bool ResultPassed { set; }
        bool AnalyteTypeLabelAndTextVisible { set; }
        bool AnalyteTypeSearchVisible { set; }
        bool DropDownAnalyteTypeFieldsVisible { set; }
        bool PassFailCheckboxVisible { set; }
        bool TextAnalyteTypeFieldsVisible { set; }
        bool AnalyticInstrumentSearchVisible { set; }
        bool AnalyticPrincipleSearchVisible { set; }
        bool UncertaintyVisible { set; }
        bool ValidateButtonVisible { set; }
    }

    /// <summary>
    /// Action is typed as the concrete BaseAction, not IAction. Next, Previous and
    /// SaveCrashRecovery are delegates that the view invokes.
    /// </summary>
    public interface IActionAdapter : IAdapterWithContinue
    {
        string ActionName { set; }
        UI.Actions.BaseAction Action { get; }
        Func<Task> Next { set; }
        Func<Task> Previous { set; }
        string NextLabel { set; }
        Action SaveCrashRecovery { set; }
        string GoBackErrorMessage { set; }
    }

    public interface IAdapter
    {
        /// <summary>
        /// These lifecycle hooks are assigned by the logic and invoked by the view. Each async one
        /// returns a Task for the view to await.
        /// </summary>
        Func<Task> InitializeAsync { set; }
        Func<Task> RefreshAsync { set; }
        Func<Task> AfterInitializeAsync { set; }
        Func<Task> PauseAsync { set; }
        Func<Task> DestroyAsync { set; }
        Action OnLongPress { set; }
        Action<string> StartPerformanceMonitoring { set; }
        Action<string> FinishPerformanceMonitoring { set; }

        /// <summary>
        /// Each subscription takes an async handler to run on connect or disconnect.
        /// </summary>
        void SubscribeToNetworkConnect(Func<Task> onNetworkConnected);
        void SubscribeToNetworkDisconnect(Func<Task> onNetworkDisconnected);

        void DismissKeyboard();

        void ShowToast(string message);

        /// <summary>
        /// afterDismiss is optional and defaults to null.
        /// </summary>
        void DismissModal(Action afterDismiss = null);

        /// <param name="func">Func that constitutes the long running process of which a progress indicator will be shown for the duration</param>
        /// <param name="initAction">Optional init progress indicator</param>
        /// <param name="completionAction">Optional method that gets called when the adapter calls is complete(can be used to report legacy metrics)</param>
        T ShowProgressIndicatorFor<T>(Func<T> func, Action initAction = null, Action completionAction = null, string title = null, string message = null);

        /// <param name="asyncAction">Func that constitutes the long running process of which a progress indicator will be shown for the duration</param>
        /// <param name="initAction">Optional init progress indicator</param>
        /// <param name="completionAction">Optional method that gets called when the adapter calls is complete(can be used to report legacy metrics)</param>
        Task ShowProgressIndicatorFor(Func<Task> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null);

        /// <param name="asyncAction">Func that constitutes the long running process of which a progress indicator will be shown for the duration</param>
        /// <param name="initAction">Optional init progress indicator</param>
        /// <param name="completionAction">Optional method that gets called when the adapter calls is complete(can be used to report legacy metrics)</param>
        Task<T> ShowProgressIndicatorFor<T>(Func<Task<T>> asyncAction, Action initAction = null, Action completionAction = null, string title = null, string message = null);

        /// <summary>
        /// Manual counterpart of the ShowProgressIndicatorFor overloads. Pair each call with
        /// DismissProgressIndicator, for example in a finally block. The Func&lt;T&gt; overload
        /// above returns T directly, so its caller waits until func finishes.
        /// </summary>
        void ShowProgressIndicator(string title = null, string message = null);

        void DismissProgressIndicator();

        void PlaySound(Sound sound);

        void ShowDebugMenu(Dictionary<DebugMenuOption, string> options, Action<DebugMenuOption> optionsCallback);

        /// <summary>
        /// A start and stop pair; call StopANRLogging to end what StartANRLogging began.
        /// </summary>
        void StartANRLogging();

        void StopANRLogging();

        Task ShowErrorMessageAsync(string message, string title = null);

        /// <summary>
        /// The caller supplies the button texts and gets back a bool for the choice.
        /// </summary>
        Task<bool> ConfirmAsync(string title, string message, string positiveButtonText, string negativeButtonText);

        /// <summary>
        /// Scan input has three parts. The logic assigns HardwareScanReceived to handle scans.
        /// OnHardwareScan is the entry point for raw values tagged with a ScannerType. The two
        /// acceptance properties below set which barcode and RFID scans are taken.
        /// </summary>
        Func<string, Models.TagType, Task> HardwareScanReceived { set; }
        void ShowMenu(string title, List<MenuOption> options);

        BarcodeHardwareScanAcceptance AcceptBarcodeHardwareScans { get; set; }
        RfidScanAcceptance AcceptRfidScans { get; set; }
        IBluetoothProvider BluetoothProvider { get; }

        void OnHardwareScan(string value, ScannerType scannerType);

        /// <summary>
        /// Takes scan data as a plain string, with no ScannerType, unlike OnHardwareScan.
        /// </summary>
        Task SimulateHardwareScan(string data);

        /// <summary>
        /// Returns a device connection for the given address and port.
        /// </summary>
        IDeviceConnection GetTcpConnection(string address, int port);
    }
}
