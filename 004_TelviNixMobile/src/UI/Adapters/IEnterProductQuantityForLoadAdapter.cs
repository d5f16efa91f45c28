/*
 * A ship and return quantity screen for loading a product. One length limit is shared by both
 * inputs, and each side has increment and decrement actions.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterProductQuantityForLoadAdapter : ISecondaryWorkflowAdapter
    {
        string WarningMessage { set; }

        string ItemName { set; }

        string ItemDescription { set; }

        string OrderedLabel { set; }

        int MaxLength { set; }

        string OrderedShipQuantity { set; }

        Input<string> ActualShipQuantity { set; }

        Input<string> ActualReturnQuantity { set; }

        Action IncrementShip { set; }

        Action DecrementShip { set; }

        Action IncrementReturn { set; }

        Action DecrementReturn { set; }

        string Instruction { set; }

        /// <summary>
        /// Both Hide methods only remove parts of the screen, and nothing in this interface shows
        /// them again.
        /// </summary>
        void HideOrderInfo();

        void HideReturnInfo();
    }
}
