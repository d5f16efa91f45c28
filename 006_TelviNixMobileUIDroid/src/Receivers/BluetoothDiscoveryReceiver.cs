/*
 * Turns Android Bluetooth discovery broadcasts into calls on an IBluetoothDiscoveryEventHandler.
 * The static IntentFilter lists the same three actions that OnReceive switches on, so an action
 * added to one must be added to the other. Start and finish map straight to handler calls. A found
 * device is read from the intent extras and passed on as a BluetoothDeviceInfo holding only its
 * name and address.
 */
using Android.Bluetooth;
using Android.Content;
using System;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Receivers
{
    public class BluetoothDiscoveryReceiver : BroadcastReceiver
    {
        private readonly IBluetoothDiscoveryEventHandler eventHandler;

        public BluetoothDiscoveryReceiver(IBluetoothDiscoveryEventHandler eventHandler)
        {
            this.eventHandler = eventHandler;
        }

        /// <summary>
        /// Builds a new filter on every read, so changes made to one returned filter do not affect
        /// later ones.
        /// </summary>
        public static IntentFilter IntentFilter
        {
            get
            {
                var intentFilter = new IntentFilter();
                intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryStarted);
                intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryFinished);
                intentFilter.AddAction(BluetoothDevice.ActionFound);
                return intentFilter;
            }
        }

        /// <summary>
        /// Any action other than the three cases falls through the switch and is ignored.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            switch (intent.Action)
            {
                case BluetoothAdapter.ActionDiscoveryStarted:
                    eventHandler.OnDiscoveryStarted();
                    break;

                case BluetoothAdapter.ActionDiscoveryFinished:
                    eventHandler.OnDiscoveryCompleted();
                    break;

                case BluetoothDevice.ActionFound:
                    BluetoothDevice discoveredDevice;

                    // From API 33 the typed GetParcelableExtra overload is used, because the
                    // untyped one is deprecated there. Older versions only have the untyped call.
                    if (OperatingSystem.IsAndroidVersionAtLeast(33))
                    {
                        var type = Java.Lang.Class.FromType(typeof(BluetoothDevice));
                        discoveredDevice = (BluetoothDevice) intent.GetParcelableExtra(BluetoothDevice.ExtraDevice, type);
                    }
                    else
                    {
                        discoveredDevice = (BluetoothDevice) intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                    }
                    
                    // If the intent carries no device extra, OnDeviceFound is not called.
                    if (discoveredDevice is not null)
                    {
                        eventHandler.OnDeviceFound(new BluetoothDeviceInfo(discoveredDevice.Name, discoveredDevice.Address));
                    }
                    break;
            }
        }
    }
}
