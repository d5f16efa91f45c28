using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public static class BarcodeScannerUtil
    {
        /// <summary>
        /// The symbologies a scanner turns on: those that the device configuration's override names,
        /// or every symbology the app knows when it names none.
        /// </summary>
        public static List<ScannerSymbologies> GetSupportedSymbologies()
        {
            var enabledOverride = IoC.Resolve<IDeviceConfigManager>().Current?.EnabledScannerSymbologiesOverride;

            return enabledOverride != null && enabledOverride.Any()
                ? enabledOverride.ToList()
                : Enum.GetValues<ScannerSymbologies>().ToList();
        }
    }
}
