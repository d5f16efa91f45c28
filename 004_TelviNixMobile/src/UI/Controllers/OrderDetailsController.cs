/*
 * Shows one order's details read-only in a modal. At initialization it copies the order number,
 * customer, purchase order number and delivery notes onto the adapter. The only action is Done,
 * which closes the modal.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public class OrderDetailsController : BaseModalController<IOrderDetailsAdapter, OrderDetailsController>
{
    private readonly OrderDetails orderDetails;

    public OrderDetailsController(IOrderDetailsAdapter adapter, OrderDetails orderDetails) : base(adapter)
    {
        this.orderDetails = orderDetails;
    }

    public static void Create(IOrderDetailsAdapter adapter, OrderDetails orderDetails) =>
        new OrderDetailsController(adapter, orderDetails);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.MenuOrderDetails;
        Adapter.OrderNumber = orderDetails.OrderNumber;
        Adapter.Customer = orderDetails.Customer;
        Adapter.PurchaseOrderNumber = orderDetails.PurchaseOrderNumber;
        Adapter.DeliveryNotes = orderDetails.DeliveryNotes;
        // Done cancels instead of reporting success, because nothing on this screen can be
        // changed.
        Adapter.Done = () => Adapter.CancelAndDismiss();
    }
}
