/*
 * Describes the quantity screen for one delivery line. The controller writes the item text and
 * ordered quantities, binds editable ship and return inputs, and wires increment and decrement
 * actions for each side.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryEnterQuantityAdapter: ISecondaryWorkflowAdapter
    {
        string WarningMessage { set; }

        string ItemName { set; }

        string ItemDescription { set; }

        string ItemComments { set; }

        string BillingCode { set; }

        /// <summary>
        /// Ship and return inputs get separate length limits, so the two sides can differ.
        /// </summary>
        int MaxShipLength { set; }

        int MaxReturnLength { set; }

        string OrderedShipQuantity { set; }

        string OrderedReturnQuantity { set; }

        Input<string> ActualShipQuantity { set; }

        Input<string> ActualReturnQuantity { set; }

        Action IncrementShip { set; }

        Action DecrementShip { set; }

        Action IncrementReturn { set; }

        Action DecrementReturn { set; }

        /// <summary>
        /// Show and enable flags are set apart for the primary and secondary buttons, so a button
        /// can be visible but disabled.
        /// </summary>
        bool ShowPrimary { set; }

        bool ShowSecondary { set; }

        bool EnablePrimary { set; }

        bool EnableSecondary { set; }

        bool ShowProductCodeSearch { set; }

        string Instruction { set; }

        string ProductCodeMessage { set; }

        /// <summary>
        /// The product code search row and the unit price override are get-only sub-components that
        /// the caller configures directly.
        /// </summary>
        ISearchableRowComponentAdapter ProductCodeSearchRowComponent { get; }

        bool EnablePriceAdjustment { set; }

        IOverrideUnitPriceComponentAdapter OverrideUnitPriceComponentAdapter { get; }
    }
}
