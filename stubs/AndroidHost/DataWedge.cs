// Stand-in for the device's barcode scanner, a Zebra device's DataWedge: a scan is broadcast as the
// intent of the scanner that the app prefers (the generic DataWedge intent set in its settings when
// it prefers that one, else the Zebra DataWedge intent that its profile on the device sends), with the
// scanned text as the intent's data, for the screen's DataWedgeScanReceiver.
using Android.App;
using Android.Content;
using TelviNix.Mobile;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Receivers;

namespace TelviNix.Mobile.UI.Droid.Host
{
    public static class DataWedge
    {
        /// <summary>
        /// Scans the text; false when no receiver of the app takes the broadcast.
        /// </summary>
        public static bool Scan(string text)
        {
            var preferences = IoC.Resolve<IPreferencesManager>();
            var intent = preferences.BarcodeHardwareScannerType == BarcodeHardwareScannerType.GenericIntent
                && preferences.DataWedgeIntentName.HasValue() && preferences.DateWedgeIntentDataKey.HasValue()
                ? new Intent(preferences.DataWedgeIntentName).AddCategory(preferences.DataWedgeIntentCategory).PutExtra(preferences.DateWedgeIntentDataKey, text)
                : new Intent(DataWedgeScanReceiver.ZebraDataWedgeIntentName).AddCategory(DataWedgeScanReceiver.ZebraDataWedgeIntentCategory)
                    .PutExtra(DataWedgeScanReceiver.ZebraDataWedgeIntentDataKey, text);
            return ActivityThread.SendBroadcast(intent) > 0;
        }
    }
}
