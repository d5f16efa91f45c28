/*
 * Holds display flags, a work-order number and change callbacks for a maintenance info screen,
 * which reports selections and edits back through the delegates. Unlike its neighbours, it does
 * not implement IControllerOptions.
 */
using System;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class MaintenanceInfoOptions
    {
        #region Properties

        /// <summary>
        /// Defaults to a no-op so the screen can invoke it without a null check, and the other
        /// selection and edit callbacks follow the same pattern.
        /// </summary>
        public Action<Holder, bool> HolderSelected { get; set; } = (Holder holder, bool keyedIn) => { };

        /// <summary>
        /// Unlike the other callbacks, this one has no default, so it stays null until a caller
        /// assigns it.
        /// </summary>
        public Action<bool> ShowPricesChanged { get; set; }

        public bool IsShowPricesVisible { get; set; }

        public bool IsTripRequired { get; set; }

        public Action<OrderTrip, bool> TripSelected { get; set; } = (OrderTrip trip, bool keyedIn) => { };

        public Action<ScannedItem> MaintenanceWorkOrderNumberChanged { get; set; } = (ScannedItem i) => { };

        public Action<Truck, bool> TruckSelected { get; set; } = (Truck truck, bool keyedIn) => { };

        public Action<string> NotesChanged { get; set; } = (string s) => { };

        public Action<string> PurchaseOrderChanged { get; set; } = (string s) => { };

        public bool ShowPrices { get; set; }

        public bool ShowTrip { get; set; }

        public bool ShowTruck { get; set; }

        public bool UseInvoiceRepository { get; set; }

        public string MaintenanceWorkOrderNumber { get; set; }

        #endregion Properties
    }
}
