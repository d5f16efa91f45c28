/*
 * Watches the Bluetooth adapter state broadcast and tells an IBluetoothPowerEventHandler when the
 * adapter has fully turned off or on. Only the final Off and On states lead to a call.
 * Intermediate states and missing extras are dropped.
 */
using Android.Content;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Receivers
{
    public class BluetoothPowerReceiver : BroadcastReceiver
    {
        private readonly IBluetoothPowerEventHandler eventHandler;

        public BluetoothPowerReceiver(IBluetoothPowerEventHandler eventHandler)
        {
            this.eventHandler = eventHandler;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Android.Bluetooth.BluetoothAdapter.ActionStateChanged)
            {
                HandleActionStateChanged(intent);
            }
        }

        private void HandleActionStateChanged(Intent intent)
        {
            // int.MinValue is the fallback when the extra is absent. It matches neither Off nor
            // On, so neither callback fires.
            var state = intent.GetIntExtra(Android.Bluetooth.BluetoothAdapter.ExtraState, int.MinValue);

            if (state == (int)Android.Bluetooth.State.Off)
            {
                // A null handler is tolerated here, and the event is simply lost.
                eventHandler?.OnBluetoothDisabled();
            }

            if (state == (int)Android.Bluetooth.State.On)
            {
                eventHandler?.OnBluetoothEnabled();
            }
        }

        /// <summary>
        /// Lists only ActionStateChanged, which is the one action OnReceive acts on.
        /// </summary>
        public static IntentFilter IntentFilter
        {
            get
            {
                var intentFilter = new IntentFilter();
                intentFilter.AddAction(Android.Bluetooth.BluetoothAdapter.ActionStateChanged);
                return intentFilter;
            }
        }
    }
}
