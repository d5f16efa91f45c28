/*
 * A details form for a delivery service item. It holds a name, a description, a resolution code
 * search, an optional serial number that can be marked required and scanned, notes, and a unit
 * price override.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterDeliveryServiceItemDetailsAdapter: ISecondaryWorkflowAdapter
    {
        string ItemName { set; }

        string ItemDescription { set; }

        ISearchableRowComponentAdapter ResolutionCode { get; }

        bool ShowSerialNumber { set; }

        bool SerialNumberRequired { set; }

        Input<string> SerialNumber { set; }

        Func<Task> ScanSerialNumber { set; }

        /// <summary>
        /// The serial number length limit comes from the controller rather than being fixed in this
        /// interface.
        /// </summary>
        int SerialNumberMaxLength { set; }

        string Comments { set; }

        Input<string> Notes { set; }

        bool NotesRequired { set; }

        bool EnablePriceAdjustment { set; }

        IOverrideUnitPriceComponentAdapter OverrideUnitPriceComponentAdapter { get; }
    }
}
