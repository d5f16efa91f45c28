/*
 * Contract for querying connectivity and receiving connect and disconnect callbacks until
 * monitoring stops.
 */
using System;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    public interface INetworkStatus
    {
        bool Offline { get; }
        bool Online { get; }
        void MonitorNetwork(Action onConnect, Action onDisconnect);
        void StopMonitoringNetwork();
    }
}
