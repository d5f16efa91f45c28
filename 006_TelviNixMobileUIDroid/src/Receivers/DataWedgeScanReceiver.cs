/*
 * Receives scanner broadcasts, reads one string extra under a key chosen by the caller, and hands
 * the string to a callback. The public constants give one such intent name, category and data key.
 */
using System;
using Android.Content;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Droid.Receivers
{
    public class DataWedgeScanReceiver : BroadcastReceiver
    {
        public const string ZebraDataWedgeIntentName = "com.telvinix.motoscan";
        public const string ZebraDataWedgeIntentCategory = "scan";
        public const string ZebraDataWedgeIntentDataKey = "com.motorolasolutions.emdk.datawedge.data_string";

        private readonly Action<string> callback;
        private readonly string intentDataKey;

        public DataWedgeScanReceiver(string intentDataKey, Action<string> callback)
        {
            this.callback = callback;
            this.intentDataKey = intentDataKey;
        }
        
        public override void OnReceive(Context context, Intent intent)
        {
            var dataString = intent.GetStringExtra(intentDataKey);

            // The callback runs only when HasValue accepts the string. A missing extra gives null
            // and is skipped.
            if (dataString.HasValue())
            {
                callback.Invoke(dataString);
            }
        }
    }
}
