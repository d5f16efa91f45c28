/*
 * Holds the settings and callbacks for a key-field entry screen. Field values and the serial
 * number are read and written through delegates the caller supplies, with fields identified by the
 * ids in KeyFieldIds.
 */
using System;
using System.Collections.Generic;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class EnterKeyFieldOptions : IControllerOptions
    {
        public Action<bool> CanContinue { get; set; }

        public Func<int, string> GetKeyFieldValue { get; set; }

        public Func<string> GetSerialNumber { get; set; }

        public List<int> KeyFieldIds { get; set; }

        public Action<int, string, bool> SetKeyFieldValue { get; set; }

        public Action<string> SetSerialNumber { get; set; }

        public bool ShowSerialNumber { get; set; }
    }
}
