using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Shows one of the user's recent deliveries again, from the deliveries kept on the device.
/// </summary>
public class RecentDeliveriesAction : BaseAction, IActionWithDeliverySelection
{
    private const string EligibleDeliveriesStateKey = "RecentDeliveriesAction_EligibleDeliveries";
    private const string SelectedDeliveriesStateKey = "RecentDeliveriesAction_SelectedDeliveries";

    private readonly CompletedDeliveriesCache completedDeliveriesCache;
    private readonly IPreferencesManager preferencesManager;

    public RecentDeliveriesAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService)
        : base(action, config, state, geolocationService)
    {
        completedDeliveriesCache = IoC.Resolve<CompletedDeliveriesCache>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    /// <summary>
    /// The user's completed deliveries still kept on the device, read once for the action.
    /// </summary>
    public List<IDeliverySummary> EligibleDeliveries
    {
        get
        {
            GetActionDataAndInitializeIfNotSet(EligibleDeliveriesStateKey, GetEligibleDeliveries);
            return GetActionData<List<IDeliverySummary>>(EligibleDeliveriesStateKey);
        }
    }

    private List<IDeliverySummary> GetEligibleDeliveries()
    {
        completedDeliveriesCache.RemoveStaleActions();
        return completedDeliveriesCache
            .GetByUser(preferencesManager.AuthenticationSession.UserId, preferencesManager.ServerConfig.BaseUrl)
            .Cast<IDeliverySummary>()
            .ToList();
    }

    public List<IDeliverySummary> SelectedDeliveries
    {
        get => GetActionData<List<IDeliverySummary>>(SelectedDeliveriesStateKey);
        set => SetActionData(SelectedDeliveriesStateKey, value);
    }

    /// <summary>
    /// The delivery being reviewed.
    /// </summary>
    public IDeliverySummary SelectedDelivery => SelectedDeliveries?.FirstOrDefault();

    public bool AllowMultipleDeliverySelections => false;

    /// <summary>
    /// Deliveries still waiting for a signature are not among the recent ones, so the user is told
    /// about them.
    /// </summary>
    public bool ShowDeferredActionsWarning => true;

    public ValidationResult ValidateDeliverySelection(IDeliverySummary deliveryAction) => ValidationResult.Valid();

    public MessageWithDetails Instructions => new(LocalizableStrings.SelectDeliveries, null);
}
