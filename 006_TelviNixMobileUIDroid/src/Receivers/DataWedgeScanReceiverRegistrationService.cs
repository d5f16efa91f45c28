/*
 * Registers a broadcast receiver that turns DataWedge scan intents into barcode callbacks, using
 * either the fixed Zebra intent settings or user-configured ones from preferences. Both public
 * methods build the intent name, category and data key, then pass them to one shared registration
 * routine. That routine applies the acceptance policy, builds the intent filter and registers the
 * receiver on the activity. A null result means nothing was registered. A returned receiver stays
 * registered on the activity and is not unregistered here.
 */
using AndroidX.Core.Content;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Receivers;

public class DataWedgeScanReceiverRegistrationService
{
    private readonly IPreferencesManager preferencesManager;

    public DataWedgeScanReceiverRegistrationService()
    {
        this.preferencesManager = IoC.Resolve<IPreferencesManager>();
    }

    public DataWedgeScanReceiver? RegisterZebraDataWedgeScanReceiver(
        BaseActivity activity,
        BarcodeHardwareScanAcceptance acceptBarcodeHardwareScans,
        Action<string, ScannerType> onHardwareScan)
    {
        // This value should match what is set up on a device via the Data Wedge app (com.zebra.dwapp)
        var intentProperties = new IntentProperties(
            intentName: DataWedgeScanReceiver.ZebraDataWedgeIntentName,
            intentCategory: DataWedgeScanReceiver.ZebraDataWedgeIntentCategory,
            intentDataKey: DataWedgeScanReceiver.ZebraDataWedgeIntentDataKey);

        return this.RegisterDataWedgeReceiver(activity, acceptBarcodeHardwareScans, BarcodeHardwareScannerType.ZebraDataWedge, intentProperties, onHardwareScan);
    }

    public DataWedgeScanReceiver? RegisterGenericDataWedgeScanReceiver(
        BaseActivity activity,
        BarcodeHardwareScanAcceptance acceptBarcodeHardwareScans,
        Action<string, ScannerType> onHardwareScan)
    {
        // The category is not checked, so it may be empty; if either the name or the data key
        // lacks a value, nothing is registered.
        if (this.preferencesManager.DataWedgeIntentName.HasValue() && this.preferencesManager.DateWedgeIntentDataKey.HasValue())
        {
            var intentProperties = new IntentProperties(
                intentName: this.preferencesManager.DataWedgeIntentName,
                intentCategory: this.preferencesManager.DataWedgeIntentCategory,
                intentDataKey: this.preferencesManager.DateWedgeIntentDataKey);

            return this.RegisterDataWedgeReceiver(activity, acceptBarcodeHardwareScans, BarcodeHardwareScannerType.GenericIntent, intentProperties, onHardwareScan);
        }

        return null;
    }

    private DataWedgeScanReceiver? RegisterDataWedgeReceiver(
        BaseActivity activity,
        BarcodeHardwareScanAcceptance acceptBarcodeHardwareScans,
        BarcodeHardwareScannerType scannerType,
        IntentProperties intentProperties,
        Action<string, ScannerType> onHardwareScan)
    {
        // Never registers nothing. WhenPreferred registers only if the stored preferred scanner
        // type matches this one. Always, and any other value, fall through and register.
        switch (acceptBarcodeHardwareScans)
        {
            case BarcodeHardwareScanAcceptance.Never:
                return null;

            case BarcodeHardwareScanAcceptance.WhenPreferred:
                if (this.preferencesManager.BarcodeHardwareScannerType != scannerType)
                {
                    return null;
                }

                break;
        }

        var filter = new IntentFilter();
        filter.AddAction(intentProperties.IntentName);
        filter.AddCategory(intentProperties.IntentCategory);

        var receiver = new DataWedgeScanReceiver(intentProperties.IntentDataKey, value =>
        {
            // Under Always, each scan stores this scanner type as the preferred one, so later
            // WhenPreferred registrations of that type will succeed.
            if (acceptBarcodeHardwareScans == BarcodeHardwareScanAcceptance.Always)
            {
                this.preferencesManager.BarcodeHardwareScannerType = scannerType;
            }

            onHardwareScan.Invoke(value, ScannerType.Barcode);
        });

        // Registered as exported so that intents broadcast by the scanning app from another
        // process reach the receiver.
        ContextCompat.RegisterReceiver(activity, receiver, filter, ContextCompat.ReceiverExported);

        return receiver;
    }

    private class IntentProperties
    {
        public IntentProperties(string intentName, string intentCategory, string intentDataKey)
        {
            this.IntentName = intentName;
            this.IntentCategory = intentCategory;
            this.IntentDataKey = intentDataKey;
        }

        public string IntentName { get; }

        public string IntentCategory { get; }

        public string IntentDataKey { get; }
    }
}
