/*
 * A payments list screen. The controller pushes payments, alert text and instructions, reads back
 * the selection, and wires add, edit, delete, cancel and comments handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterPaymentsAdapter : IActionAdapter
    {
        string AlertText { set; }

        string Instructions { set; }

        IEnumerable<Payment> Payments { set; }

        IEnumerable<Payment> SelectedPayments { get; }

        void DeselectAll();

        Action CancelSelections { set; }

        /// <summary>
        /// OnSelectionChanged has no arguments, so its handler reads SelectedPayments.
        /// </summary>
        Action OnSelectionChanged { set; }

        bool ShowContextMenu { set; }

        Func<Task> DeleteSelections { set; }

        Func<Task> AddPayment { set; }

        Func<Payment, Task> EditPayment { set; }

        Func<Task> ShowPaymentComments { set; }
    }
}
