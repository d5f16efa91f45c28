/*
 * Specializes OrderLineItem for trip order entry by pinning actual ship and return quantities to
 * zero and charge code, charge description and reason code to null.
 */
using System;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    /// <summary>
    /// Used for Trip-related order entry
    /// </summary>
    public class TripOrderLineItem : OrderLineItem
    {
        public override int ActualAssetShipQuantity
        {
            get => 0;

            // Assigning any of these overridden properties throws NotSupportedException, so code
            // that writes them through an OrderLineItem reference fails at run time.
            set => throw new NotSupportedException("Setter for ActualShipQuantity not supported");
        }

        public override int ActualReturnQuantity
        {
            get => 0;

            set => throw new NotSupportedException("Setter for ActualReturnQuantity not supported");
        }

        public override string ChargeCode
        {
            get => null;

            set => throw new NotSupportedException("Setter for ChargeCode not supported");
        }

        public override string ChargeDescription
        {
            get => null;

            set => throw new NotSupportedException("Setter for ChargeDescription not supported");
        }

        public override DifferenceReasonCode ReasonCode
        {
            get => null;

            set => throw new NotSupportedException("Setter for ReasonCode not supported");
        }
    }
}
