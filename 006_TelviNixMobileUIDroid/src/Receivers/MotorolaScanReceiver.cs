/*
 * Receives scanner broadcasts, reads the barcode text from the intent extra named by
 * DataWedgeScanReceiver's key, and passes it to the callback given at construction.
 */
using Android.Content;
using static TelviNix.Mobile.Extensions.StringExtensions;
using System;

namespace TelviNix.Mobile.UI.Droid.Receivers
{
    public class MotorolaScanReceiver : BroadcastReceiver
    {
        private readonly Action<string> callback;

        public MotorolaScanReceiver(Action<string> callback)
        {
            this.callback = callback;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Get scanned barcode
            string result = intent.GetStringExtra(DataWedgeScanReceiver.ZebraDataWedgeIntentDataKey);

            // Results for which HasValue is false are dropped without invoking the callback.
            if(result.HasValue())
            {
                callback.Invoke(result);
            }
        }
    }
}
