/*
 * Discovers Bluetooth LE peripherals that advertise a given service and keeps one GATT connection
 * that passes notifications from one characteristic to a handler the caller supplies. Scan results
 * travel from DeviceScanCallback through GetDeviceDetails to the action stored by StartDiscovery.
 * ConnectAndSubscribeToNotifications first stores the UUIDs and handler on the single shared
 * GattNotificationsCallback and then connects. That callback discovers services, writes the
 * notification descriptor and forwards incoming bytes. DisconnectFromCurrentDevice resets the
 * callback's flags and releases the connection, so a later connect runs setup again.
 */
using Java.Util;
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;
using Android.Bluetooth;
using Android.App;
using Android.Bluetooth.LE;
using Android.Content;
using ServiceStack;
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidBluetoothLeProvider : IBluetoothLeProvider
{
    private readonly GattNotificationsCallback notificationsCallback;
    private readonly DeviceScanCallback deviceScanCallback;
    private readonly IEventTracker eventTracker;

    private Action<BluetoothLeDevice>? onDeviceDiscoveredAction;
    private BluetoothGatt? connectedGatt = null;
    
    /// <summary>
    /// Each read builds a new Lazy, so the adapter is looked up from the system BluetoothManager on
    /// every access.
    /// </summary>
    private Lazy<BluetoothAdapter?> BtAdapter => new(() =>
    {
        var btManager = (BluetoothManager?) Application.Context.GetSystemService(Context.BluetoothService);

        return btManager!.Adapter!;
    });

    public AndroidBluetoothLeProvider()
    {
        eventTracker = IoC.Resolve<IEventTracker>();
        notificationsCallback = new GattNotificationsCallback();
        // Scan results go to GetDeviceDetails, which converts them for the action stored by
        // StartDiscovery.
        deviceScanCallback = new DeviceScanCallback(GetDeviceDetails);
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

    public void StopDiscovery()
    {
        if (IsBluetoothDisabled)
            return;

        BtAdapter.Value?.BluetoothLeScanner?.StopScan(deviceScanCallback);
    }

    public void StartDiscovery(Action<BluetoothLeDevice> onDeviceDiscovered, string serviceUuid)
    {
        // Stored before the scan starts because results reach it through GetDeviceDetails; a later
        // call replaces it.
        onDeviceDiscoveredAction = onDeviceDiscovered;
        // The filter limits results to devices advertising serviceUuid, and AllMatches reports
        // every matching advertisement, so one device can reach the action many times.
        BtAdapter.Value?.BluetoothLeScanner?.StartScan(GetFilterFor(serviceUuid),
                                                      new ScanSettings
                                                      .Builder()
                                                      .SetCallbackType(ScanCallbackType.AllMatches)
                                                      .Build(), 
                                                      deviceScanCallback);
    }

    public bool ConnectAndSubscribeToNotifications(string macAddress, string serviceUuid, string characteristicUuid, Func<byte[], Task> onNotify)
    {
        // These are set before the early return below, so calling again for the device already
        // connected swaps in the new handler without reconnecting.
        notificationsCallback.ServiceUuid = serviceUuid;
        notificationsCallback.CharacteristicUuid = characteristicUuid;
        notificationsCallback.DataReceived = onNotify;

        if (connectedGatt != null && connectedGatt.Device.Address.EqualsIgnoreCase(macAddress))
            return true;

        var adapter = BtAdapter.Value?.GetRemoteDevice(macAddress);

        if (adapter == null)
            return false;

        // With autoConnect true, Android waits for the device to become available rather than
        // making one direct attempt; setup continues in
        // GattNotificationsCallback.OnConnectionStateChange.
        connectedGatt = adapter.ConnectGatt(Application.Context, true, notificationsCallback);

        return connectedGatt != null;
    }

    public void DisconnectFromCurrentDevice()
    {
        // Clears the callback's setup flags first, so the next connection runs the full setup
        // again.
        notificationsCallback?.Disconnect();

        if (connectedGatt == null)
            return;
        
        try
        {
            connectedGatt.Disconnect();
            connectedGatt.Close();
            connectedGatt.Dispose();
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
        }

        // Cleared even when teardown threw, so the next connect creates a new GATT connection.
        connectedGatt = null;
    }

    private IList<ScanFilter> GetFilterFor(string uuid)
    {
        var filter = new ScanFilter
          .Builder()
          .SetServiceUuid(Android.OS.ParcelUuid.FromString(uuid))
          .Build();

        var result = new List<ScanFilter>()
        {
            filter
        };

        return result;
    }

    private void GetDeviceDetails(BluetoothDevice device)
    {
        onDeviceDiscoveredAction.Invoke(new()
        {
            Address = device.Address,
            Name = device.Name
        });
    }

    private class GattNotificationsCallback : BluetoothGattCallback
    {
        /// <summary>
        /// This flag and setupInProgress let OnConnectionStateChange and OnServicesDiscovered run
        /// descriptor setup once per connection.
        /// </summary>
        private bool notificationsConfigured = false;
        private bool setupInProgress = false;
        private DateTime configurationTime;
        
        public Func<byte[], Task>? DataReceived { private get; set; }
        public string? ServiceUuid { get; set; }
        public string? CharacteristicUuid { get; set; }

        public override void OnConnectionStateChange(BluetoothGatt? gatt, GattStatus status, ProfileState newState)
        {
            // Discovery starts only on a Connected event while setup is neither done nor running.
            // Any other change, including Connected while already configured, clears
            // notificationsConfigured, so the next Connected event runs discovery again.
            if (!notificationsConfigured 
                && !setupInProgress
                && newState == ProfileState.Connected)
            {
                gatt?.DiscoverServices();
            }
            else
            {
                notificationsConfigured = false;
            }
        }

        public override void OnServicesDiscovered(BluetoothGatt? gatt, GattStatus status)
        {
            // A failed discovery drops the connection and marks notifications unconfigured.
            if (status != GattStatus.Success)
            {
                notificationsConfigured = false;
                gatt?.Disconnect();
            }
            else
            {
                if (setupInProgress)
                    return;

                var success = SetupNotifications(gatt); 

                if (!success)
                {
                    setupInProgress = false;
                    notificationsConfigured = false;
                    gatt?.Disconnect();
                }
            }
        }

        /// <summary>
        /// Returns false with setupInProgress still true when the service, characteristic or
        /// descriptor is missing; the caller or Disconnect clears it again.
        /// </summary>
        private bool SetupNotifications(BluetoothGatt? gatt)
        {
            setupInProgress = true;

            BluetoothGattService? bluetoothGattService = gatt?.GetService(UUID.FromString(ServiceUuid));
            BluetoothGattCharacteristic? characteristic = bluetoothGattService?.GetCharacteristic(UUID.FromString(CharacteristicUuid));

            if (characteristic == null || gatt == null)
                return false;

            gatt.SetCharacteristicNotification(characteristic, true);
            BluetoothGattDescriptor? descriptor = characteristic.GetDescriptor(UUID.FromString("00002902-0000-1000-8000-00805f9b34fb"));

            if (descriptor == null)
                return false;

            var value = BluetoothGattDescriptor.EnableNotificationValue!.ToArray();

            // From API 33, WriteDescriptor takes the value and returns a status code where 0 means
            // success; older versions store the value on the descriptor and return a bool.
            if (OperatingSystem.IsAndroidVersionAtLeast(33))
            {
                var success = gatt.WriteDescriptor(descriptor, value);

                notificationsConfigured = (success == 0);
            }
            else
            {
                descriptor.SetValue(value);

                notificationsConfigured = gatt.WriteDescriptor(descriptor);
            }

            setupInProgress = false;
            // Recorded even when the write failed; ProcessCharacteristicBytes measures its 200 ms
            // window from here.
            configurationTime = DateTime.Now;

            return notificationsConfigured;
        }

        /// <summary>
        /// Each API level uses one overload only, so each notification is handled once: this one
        /// below 33, the three-argument one from 33 up.
        /// </summary>
        public override async void OnCharacteristicChanged(BluetoothGatt? gatt, BluetoothGattCharacteristic? characteristic)
        {
            // Deprecated in Android API 33, but still supported (and necessary) on older versions of Android
            if (OperatingSystem.IsAndroidVersionAtLeast(33)) 
                return;
    
            base.OnCharacteristicChanged(gatt, characteristic);

            var bytes = characteristic!.GetValue();
            await ProcessCharacteristicBytes(bytes);
        }

        private async Task ProcessCharacteristicBytes(byte[] bytes)
        {
            if (DataReceived != null && bytes.HasItems())
            {
                // Drops bytes that arrive within 200 ms of setup. If setup finished at 0 ms, bytes
                // at 150 ms are dropped and bytes at 250 ms reach DataReceived. Empty arrays and a
                // missing handler are ignored as well.
                if ((DateTime.Now - configurationTime).TotalMilliseconds < 200)
                    return;

                await DataReceived(bytes);
            }
        }

        public override async void OnCharacteristicChanged(BluetoothGatt? gatt, BluetoothGattCharacteristic? characteristic, byte[] bytes)
        {
            // Method added in Android API 33
            if (!OperatingSystem.IsAndroidVersionAtLeast(33))
                return;

            base.OnCharacteristicChanged(gatt, characteristic, bytes);
            await ProcessCharacteristicBytes(bytes);
        }

        public void Disconnect()
        {
            setupInProgress = false;
            notificationsConfigured = false;
        }
    }

    private class DeviceScanCallback(Action<BluetoothDevice> onDeviceFound) : ScanCallback
    {
        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            base.OnScanResult(callbackType, result);
            // Forwards every result to GetDeviceDetails without removing repeats.
            onDeviceFound(result.Device!);
        }
    }
}
