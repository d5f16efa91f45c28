using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Records the payments the user collected on recent deliveries and hands them in. The payments
/// come from the device's cache of completed payments and leave it once recorded.
/// </summary>
public class RecentPaymentsAction : PersistedAction, IActionSupportsHtmlAndThermalPrinting, IActionWithReceipt
{
    private const string EligiblePaymentsStateKey = "RecentPaymentsAction_EligiblePayments";
    private const string SelectedPaymentsStateKey = "RecentPaymentsAction_SelectedPayments";
    private const string PrintedDateStateKey = "RecentPaymentsAction_PrintedDate";
    private const string ReceiptEmailStateKey = "RecentPaymentsAction_ReceiptEmail";

    private readonly ActionsService actionsService;
    private readonly CompletedPaymentsCache completedPaymentsCache;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;

    public RecentPaymentsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        actionsService = IoC.Resolve<ActionsService>();
        completedPaymentsCache = IoC.Resolve<CompletedPaymentsCache>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

        InitializeIfNotSet(SelectedPaymentsStateKey, new List<CompletedPayment>());
    }

    /// <summary>
    /// The current user's payments still kept on the device, read once for the action.
    /// </summary>
    public List<CompletedPayment> EligiblePayments
    {
        get
        {
            GetActionDataAndInitializeIfNotSet(EligiblePaymentsStateKey, GetEligiblePayments);
            return GetActionData<List<CompletedPayment>>(EligiblePaymentsStateKey);
        }
    }

    private List<CompletedPayment> GetEligiblePayments()
    {
        completedPaymentsCache.RemoveStalePayments();
        return completedPaymentsCache
            .GetByUser(preferencesManager.AuthenticationSession.UserId, preferencesManager.ServerConfig.BaseUrl)
            .OrderBy(p => p.Finished)
            .ToList();
    }

    public List<CompletedPayment> SelectedPayments
    {
        get => GetActionData<List<CompletedPayment>>(SelectedPaymentsStateKey);
        set => SetActionData(SelectedPaymentsStateKey, value ?? new List<CompletedPayment>());
    }

    public Holder Holder => null;

    #region Receipt

    public DateTime? PrintedDate
    {
        get => GetActionData<DateTime?>(PrintedDateStateKey);
        set => SetActionData(PrintedDateStateKey, value);
    }

    public string ReceiptEmail
    {
        get => GetActionData<string>(ReceiptEmailStateKey);
        set => SetActionData(ReceiptEmailStateKey, value);
    }

    public bool IsEmailReceiptEnabled => false;

    public bool IsEmailReceiptDisabled => true;

    public bool RequiresDeliveryCounter => false;

    public bool IsThermalReceiptPrintingEnabled => deviceConfig.PrintingRecentPaymentsTemplate.HasValue();

    public bool HtmlTemplateHasValue => deviceConfig.HtmlPrintingRecentPaymentsTemplate.HasValue();

    public bool SupportsHtmlReceipts => HtmlTemplateHasValue;

    public PrintJob[] GetThermalPrinterReceiptPrintJobs(PrinterLanguage language)
    {
        return IoC.Resolve<ThermalRecentPaymentsReceiptService>().CreatePrintJobsFor(this, language);
    }

    public string CreateTextOnlyThermalReceipt()
    {
        return IoC.Resolve<ThermalRecentPaymentsReceiptService>().CreateTextOnlyDocumentFor(this);
    }

    public string GetHtmlDocument()
    {
        return IoC.Resolve<HtmlRecentPaymentsReceiptService>().CreateHtmlDocumentForDisplay(this);
    }

    public string GetHtmlDocumentForSync()
    {
        return IoC.Resolve<HtmlRecentPaymentsReceiptService>().CreateHtmlDocumentForSync(this);
    }

    #endregion

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        var location = IoC.Resolve<LocationRepository>().GetLocation(preferencesManager.AuthenticationSession.DefaultLocationTId);
        await actionsService.CreateRecentPaymentsRecord(this, location);
    }

    /// <summary>
    /// Recorded payments leave the cache, so they cannot be handed in twice.
    /// </summary>
    public override async Task OnCompleted(AuthenticationSession authenticationSession, ServerConfiguration serverConfiguration)
    {
        await base.OnCompleted(authenticationSession, serverConfiguration);
        completedPaymentsCache.RemovePayments(SelectedPayments);
    }
}
