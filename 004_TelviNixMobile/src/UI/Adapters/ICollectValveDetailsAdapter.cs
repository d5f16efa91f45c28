/*
 * Secondary-workflow view for valve details: serial number, manufacture date and three searchable
 * lookup rows.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectValveDetailsAdapter : ISecondaryWorkflowAdapter
{
    Input<string> ValveSerialNumber { set; }
    Input<DateTime?> ManufactureDate { set; }
    ISearchableRowComponentAdapter ValveTypeRow { get; }
    ISearchableRowComponentAdapter ConnectionTypeRow { get; }
    ISearchableRowComponentAdapter ManufacturerRow { get; }
}
