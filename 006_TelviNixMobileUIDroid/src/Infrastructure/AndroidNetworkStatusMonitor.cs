/*
 * Reports whether the device's active network has internet capability and raises a callback when
 * networks with that capability appear or are lost. The status properties query
 * ConnectivityManager again on every read. StartMonitoringNetwork registers a nested
 * NetworkCallback that holds the caller's action, and StopMonitoringNetwork unregisters it. The
 * registered flag and the stored callback are the state these two calls share, and both calls take
 * a static lock.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidNetworkStatusMonitor : INetworkStatusMonitor
{
    /// <summary>
    /// Static, so one lock is shared by every instance of the monitor.
    /// </summary>
    private static readonly object MonitorLock = new();
    private bool registered;
    private TelviNixNetworkCallback networkCallback;

    /// <summary>
    /// Any failure, including a missing service or an exception from the platform calls, is
    /// reported as offline instead of being thrown.
    /// </summary>
    private static bool IsNetworkOnline()
    {
        try
        {
            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            if (connectivityManager?.ActiveNetwork == null)
            {
                return false;
            }
            var info =  connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork);
            // Null capabilities count as offline; otherwise the result depends only on the
            // Internet capability, not on whether that access has been validated.
            return info?.HasCapability(NetCapability.Internet) ?? false;
        }
        catch
        {
            return false;
        }
    }

    public bool IsOffline => !IsNetworkOnline();

    public bool IsOnline => IsNetworkOnline();

    public void StartMonitoringNetwork(Action onNetworkStatusChange)
    {
        // Repeated starts are ignored, so only one callback is registered; an action passed to a
        // later start is dropped until StopMonitoringNetwork resets the flag.
        if (registered)
        {
            return;
        }
        lock (MonitorLock)
        {
            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            if (connectivityManager == null)
            {
                return;
            }

            var requestBuilder = new NetworkRequest.Builder();
            requestBuilder.AddCapability(NetCapability.Internet);
            var request = requestBuilder.Build();
            // The callback passes no state to the action, so listeners must read IsOnline or
            // IsOffline themselves after it fires.
            networkCallback = new TelviNixNetworkCallback(onNetworkStatusChange);
            connectivityManager.RegisterNetworkCallback(request, networkCallback);

            registered = true;
        }
    }

    public void StopMonitoringNetwork()
    {
        lock (MonitorLock)
        {
            try
            {
                if (networkCallback == null)
                {
                    return;
                }
                var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                if (connectivityManager == null)
                {
                    return;
                }
                connectivityManager.UnregisterNetworkCallback(networkCallback);
            }
            catch
            {
                //intentionally do nothing
            }
            finally
            {
                // Runs after an early return or a swallowed exception too, so a stop always leaves
                // the monitor ready for a fresh start.
                registered = false;
                networkCallback = null;
            }
        }
    }

    private class TelviNixNetworkCallback : ConnectivityManager.NetworkCallback
    {
        private readonly Action onNetworkStatusChange;

        public TelviNixNetworkCallback(Action onNetworkStatusChange)
        {
            this.onNetworkStatusChange = onNetworkStatusChange;
        }

        public override void OnAvailable(Network network)
        {
            base.OnAvailable(network);
            onNetworkStatusChange();
        }

        public override void OnLost(Network network)
        {
            base.OnLost(network);
            onNetworkStatusChange();
        }
    }

    /// <summary>
    /// Invokes the action on any broadcast it receives, ignores the intent, and tolerates a null
    /// action.
    /// </summary>
    private class NetworkChangeReceiver : BroadcastReceiver
    {
        private readonly Action onNetworkStatusChange;

        public NetworkChangeReceiver(Action onNetworkStatusChange)
        {
            this.onNetworkStatusChange = onNetworkStatusChange;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            onNetworkStatusChange?.Invoke();
        }
    }

}
