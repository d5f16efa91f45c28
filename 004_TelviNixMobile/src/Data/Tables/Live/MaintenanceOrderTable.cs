using System;
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// A maintenance order downloaded for a trip; the address ids point at Addresses.
/// </summary>
[Table("MaintenanceOrders")]
public class MaintenanceOrderTable
{
    [PrimaryKey] public int Id { get; set; }
    public int DocumentType { get; set; }
    public string OrderNumber { get; set; }
    public string TripNumber { get; set; }
    public int? HolderId { get; set; }
    public string HolderStr { get; set; }
    public string HolderName { get; set; }
    public int? BranchLocationId { get; set; }
    public string LocationName { get; set; }
    public int? ProductCodeId { get; set; }
    public short Status { get; set; }
    public int Priority { get; set; }
    public byte? OrderSequence { get; set; }
    public bool IsOrderCompleted { get; set; }
    public bool IsInProgress { get; set; }
    public bool IsCashOrder { get; set; }
    public string MaintenanceTimeWindow { get; set; }
    public DateTime? OrderedDate { get; set; }
    public DateTime? PlannedMaintenanceDate { get; set; }
    public string OrderedBy { get; set; }
    public string EnteredBy { get; set; }
    public string PONumber { get; set; }
    public string SalesOrderNumber { get; set; }
    public string SalesInvoiceNumber { get; set; }
    public string OrderCommentsToDisplay { get; set; }
    public string OrderCommentsToPrint { get; set; }
    public string SalesLocationCommentsToPrint { get; set; }
    public string PaymentCollectionComments { get; set; }
    public string CustomerComments { get; set; }
    public string BillFromPhone { get; set; }
    public string BillFromFax { get; set; }
    public string BillToPhone { get; set; }
    public string ShipToPhone { get; set; }
    public int? BillToAddressId { get; set; }
    public int? BillFromAddressId { get; set; }
    public int? ShipToAddressId { get; set; }
    public int? ShipFromAddressId { get; set; }
}
