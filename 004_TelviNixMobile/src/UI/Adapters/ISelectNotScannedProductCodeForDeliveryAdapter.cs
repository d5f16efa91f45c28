/*
 * Not-scanned delivery product code step built on a searchable list.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectNotScannedProductCodeForDeliveryAdapter : ISecondaryWorkflowAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
