/*
 * An editor for a not-scanned quantity, with a length-limited text input, increment and decrement
 * actions and an alert icon toggle.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditNotScannedQuantityComponentAdapter
    {
        int NsQuantityMaxLength { set; }

        Input<string> NotScannedQuantity { set; }

        Action IncrementNotScannedQuantity { set; }

        Action DecrementNotScannedQuantity { set; }

        bool ShowAlertIcon { set; }
    }
}
