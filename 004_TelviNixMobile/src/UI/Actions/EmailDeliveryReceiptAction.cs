/*
 * Emails a delivery receipt as a persisted action. The customer, order number and recipients are
 * kept as action data under fixed keys through the base class's GetActionData and SetActionData,
 * and saving hands the whole action to DeliveriesService.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

public class EmailDeliveryReceiptAction : PersistedAction
{
    private const string CustomerMIdDataKey = "ActionDataType_EmailDeliveryReceipt_CustomerMId";
    private const string OrderNumberDataKey = "ActionDataType_EmailDeliveryReceipt_OrderNumber";
    private const string EmailRecipientsDataKey = "ActionDataType_EmailDeliveryReceipt_EmailRecipients";

    private readonly DeliveriesService deliveriesService;

    public EmailDeliveryReceiptAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action,
        config, state, geolocationService)
    {
        // The service is fetched from the IoC container at construction, so it must be registered
        // before any action of this type is built.
        deliveriesService = IoC.Resolve<DeliveriesService>();
    }

    /// <summary>
    /// Each property reads and writes the base action data directly, so values survive only as far
    /// as that store persists them.
    /// </summary>
    public string CustomerMId
    {
        get { return GetActionData<string>(CustomerMIdDataKey); }
        set { SetActionData(CustomerMIdDataKey, value); }
    }

    public string EmailRecipients
    {
        get { return GetActionData<string>(EmailRecipientsDataKey); }
        set { SetActionData(EmailRecipientsDataKey, value); }
    }

    public string OrderNumber
    {
        get { return GetActionData<string>(OrderNumberDataKey); }
        set { SetActionData(OrderNumberDataKey, value); }
    }

    /// <summary>
    /// The service receives this action itself, so the customer, order number and recipients must
    /// be set before saving.
    /// </summary>
    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        await deliveriesService.SendEmailDeliveryReceipt(this);
    }
}
