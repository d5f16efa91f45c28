/*
 * View for order details: customer or branch search, truck, priority, purchase order number,
 * notes, email and delivery dates. The controller turns each optional field on or off and sets the
 * labels, the maximum length and whether the purchase order number is required.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICreateOrderDetailsAdapter : IActionAdapter
{
    /// <summary>
    /// The date fields are set as methods, not properties, because each one needs an input, a
    /// minimum selectable date and a label supplied together.
    /// </summary>
    void SetPlannedDeliveryDate(Input<DateTime?> input, DateTime minDate, string label);

    void SetRequestedDeliverByDate(Input<DateTime?> input, DateTime minDate, string label);


    Input<string> PurchaseOrderNumber { set; }
    bool ShowPurchaseOrderNumber { set; }
    Input<string> Notes { set; }
    ISearchableRowComponentAdapter CustomerOrBranchLocationSearch { get; }
    ISearchableRowComponentAdapter TruckSearch { get; }
    string PurchaseOrderNumberLabel { set; }
    string NotesLabel { set; }
    string EmailLabel { set; }
    string WarningMessage { set; }
    int PurchaseOrderMaxLength { set; }
    Func<Task> ScanCustomer { set; }
    bool PurchaseOrderNumberRequired { set; }
    bool ShowTruck { set; }
    bool ShowPlannedDeliveryDate { set; }
    bool ShowRequestedDeliverDate { set; }
    ISearchableRowComponentAdapter Priority { get; }
    Input<string> Email { set; }
    bool ShowEmail { set; }
}
