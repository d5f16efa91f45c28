/*
 * Wraps the Android Bluetooth adapter for classic device discovery and for opening a socket
 * connection to a device by address. Both discovery calls first check the Bluetooth scan
 * permission through IPermissionService and do nothing when it is not granted. Connections are
 * built by AndroidDeviceConnection.ForBluetooth.
 */
using System;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Android.Bluetooth;
using Microsoft.Maui.ApplicationModel;
using Android.Content;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidBluetoothProvider : IBluetoothProvider
{
    private readonly Context parentContext;
    private readonly IPermissionService permissionService;

    private Lazy<BluetoothAdapter?> BtAdapter => new(() =>
    {
        var btManager = (BluetoothManager?)parentContext.GetSystemService(Context.BluetoothService);

        return btManager!.Adapter;
    });
    
    public AndroidBluetoothProvider(Context parentContext)
    {
        this.parentContext = parentContext;
        permissionService = IoC.Resolve<IPermissionService>();
    }
        
    public bool IsBluetoothEnabled
    {
        get
        {
            return BtAdapter.Value?.IsEnabled ?? false;
        }
    }

    public bool IsBluetoothDisabled
    {
        get
        {
            return BtAdapter.Value?.IsEnabled != true;
        }
    }

    public bool DiscoverDevices()
    {
        var state = permissionService.CheckBluetoothScanPermissionStatus();
        if (state != PermissionStatus.Granted)
            return false;

        // Returns false when permission is missing, the adapter is null, or Android refuses to
        // start discovery.
        return BtAdapter.Value?.StartDiscovery() ?? false;
    }

    public void StopDiscovery()
    {
        var state = permissionService.CheckBluetoothScanPermissionStatus();
        if (state != PermissionStatus.Granted)
            return;

        // Cancels only while discovery is running.
        if (BtAdapter.Value?.IsDiscovering ?? false)
            BtAdapter.Value!.CancelDiscovery();
    }

    public IDeviceConnection? GetBluetoothDeviceConnection(string address)
    {
        return AndroidDeviceConnection.ForBluetooth(BtAdapter.Value, address);
    }
}
