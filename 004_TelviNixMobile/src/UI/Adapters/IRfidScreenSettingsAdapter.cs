/*
 * View contract for the screen-specific RFID settings modal: the controller pushes scanned tags
 * and the initial power level in, and receives save and clear presses back.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IRfidScreenSettingsAdapter : IModalAdapter
    {
        List<string> ScannedTags { set; }
        Action<int, string> OnSavePressed { get; set; }
        Action OnClearPressed { get; set; }
        RfidScreenSettingsDetails ScreenDetails { get; }

        void InitDisplayedPowerLevel(int powerLevelPercent);
    }
}
