/*
 * Reports whether the device has a connected active network and notifies callers when connectivity
 * changes. MonitorNetwork registers a nested broadcast receiver on the application context for
 * connectivity-change intents. On each broadcast the receiver queries the connectivity manager
 * again through this instance and calls either onDisconnect or onConnect. StopMonitoringNetwork
 * unregisters that receiver and clears it, so it pairs with an earlier MonitorNetwork call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Application = Android.App.Application;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidNetworkStatus :
        Mobile.Infrastructure.Interfaces.INetworkStatus
    {
        class NetworkChangeReceiver : BroadcastReceiver
        {
            private readonly Action onConnect;
            private readonly Action onDisconnect;
            private readonly Mobile.Infrastructure.Interfaces.INetworkStatus status;

            public NetworkChangeReceiver(Mobile.Infrastructure.Interfaces.INetworkStatus status, Action onConnect, Action onDisconnect)
            {
                this.onConnect = onConnect;
                this.onDisconnect = onDisconnect;
                this.status = status;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // Offline is checked first. If the device is offline but onDisconnect is null, the
                // else-if queries Online again, which is normally false, so neither callback runs.
                // The two properties are separate queries, not one snapshot.
                if (status.Offline && onDisconnect != null)
                    onDisconnect();
                else if (status.Online && onConnect != null)
                    onConnect();
            }
        }

        NetworkChangeReceiver Receiver
        {
            get; set;
        }

        bool IsNetworkOnline()
        {
            try
            {
                var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                // A null active network, or any state other than Connected (such as Connecting),
                // counts as offline. Any exception also yields false.
                return (activeConnection != null) && (activeConnection.GetState() == NetworkInfo.State.Connected);
            }
            catch
            {
                return false;
            }
        }

        public bool Offline => !IsNetworkOnline();

        public bool Online => IsNetworkOnline();

        public void MonitorNetwork(Action onConnect, Action onDisconnect)
        {
            // The receiver is given this instance so that each broadcast reads the current state
            // rather than the intent's extras.
            Receiver = new NetworkChangeReceiver(this, onConnect, onDisconnect);

            Application.Context.RegisterReceiver(Receiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        public void StopMonitoringNetwork()
        {
            if (Receiver != null)
            {
                try
                {
                    Application.Context.UnregisterReceiver(Receiver);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
                finally
                {
                    // The receiver is cleared even when unregistering throws, so a repeated call
                    // does nothing.
                    Receiver = null;
                }
            }
        }
    }
}
