using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The payments taken with a delivery: added and edited one at a time in the payment details
/// modal, selected to be deleted. They go with the delivery's record and stay on the device for
/// Recent Payments.
/// </summary>
public class EnterPaymentsController : BaseActionController<IEnterPaymentsAdapter, DeliveryAction, EnterPaymentsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly DeviceConfig deviceConfig;

    public EnterPaymentsController(IEnterPaymentsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected override void Initialize()
    {
        base.Initialize();

        Adapter.AlertText = Action.Order?.PaymentTerms;
        Adapter.Instructions = GetInstructions();
        Adapter.AddPayment = () => EditPayment(null);
        Adapter.EditPayment = EditPayment;
        Adapter.OnSelectionChanged = () => Adapter.ShowContextMenu = Adapter.SelectedPayments.Any();
        Adapter.CancelSelections = DeselectAll;
        Adapter.DeleteSelections = DeleteSelections;
        // The comments are offered only when the order has some.
        Adapter.ShowPaymentComments = Action.Order?.PaymentCollectionComments.HasValue() == true ? ShowPaymentComments : null;
        ShowPayments();
    }

    /// <summary>
    /// How long the payments stay on the device to be handed in, as Recent Payments says it.
    /// </summary>
    private string GetInstructions()
    {
        var hoursToKeep = deviceConfig.HoursToStoreCompletedPayments;
        if (hoursToKeep < 1) return LocalizableStrings.YourOrganizationDoesNotStoreCompletedPayments;
        return SelectRecentPaymentsController.RetentionDetails(hoursToKeep);
    }

    private void ShowPayments()
    {
        Adapter.Payments = Action.Payments.ToList();
        Adapter.ShowContextMenu = false;
    }

    /// <summary>
    /// A new payment (null) is added, an edited one takes its place; closing the modal changes nothing.
    /// </summary>
    private async Task EditPayment(Payment payment)
    {
        var result = await navigationProvider.ShowModalAsync<Payment>(Adapter, MobileViews.EnterPaymentDetails, data: payment);
        if (result == null)
        {
            return;
        }

        var payments = Action.Payments;
        var index = payments.IndexOf(payment);
        if (index < 0)
        {
            payments.Add(result);
        }
        else
        {
            payments[index] = result;
        }

        Action.Payments = payments;
        SaveCrashRecovery();
        DeselectAll();
    }

    private void DeselectAll()
    {
        Adapter.DeselectAll();
        ShowPayments();
    }

    private Task DeleteSelections()
    {
        var selected = Adapter.SelectedPayments.ToList();
        Action.Payments = Action.Payments.Where(p => !selected.Contains(p)).ToList();
        SaveCrashRecovery();
        DeselectAll();
        return Task.CompletedTask;
    }

    private async Task ShowPaymentComments()
    {
        await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.OrderNotes, null,
            new OrderNotes { Label = LocalizableStrings.LabelComments, Notes = Action.Order.PaymentCollectionComments });
    }
}
