/*
 * Describes a secondary-workflow screen. The controller fills it with a product code, a
 * description and instructions, and wires asynchronous ship and return handlers.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryClassificationDetailsAdapter: ISecondaryWorkflowAdapter
    {
        String ProductCodeName { set; }

        String ProductCodeDescription { set; }

        ISearchableRowComponentAdapter OwnerFlagRow { get; }

        Func<Task> ShipClicked { set; }

        Func<Task> ReturnClicked { set; }

        /// <summary>
        /// The ship and return buttons can each be hidden on their own, and nothing in this
        /// interface shows them again.
        /// </summary>
        void HideShipButton();

        void HideReturnButton();

        string Instructions { set; }
    }
}
