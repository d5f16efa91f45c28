/*
 * Reports which platform features the Android app can use. Five flags are fixed true, while
 * vibration, torch, HTML receipts and push notifications are checked against the device each time
 * they are read.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidCapabilities : ICapabilities
{
    public bool CanVibrate => AndroidVibrationProvider.GetVibrator()?.HasVibrator ?? false;

    public bool HasTorch
    {
        get
        {
            return Application.Context.PackageManager!.HasSystemFeature(PackageManager.FeatureCameraFlash);
        }
    }

    public bool CanShowHyperlinksOnLoginScreen => true;

    public bool CanPrint => true;

    public bool CanUseBluetoothLeRfid => true;

    /// <summary>
    /// HTML receipts need API level 27 or higher.
    /// </summary>
    public bool CanUseHtmlReceipt => OperatingSystem.IsAndroidVersionAtLeast(27);

    public bool SupportsPushNotifications => PlayServicesAvailableAvailable();

    public bool CanUseSingleSignOut => true;

    public bool SupportsVoiceEntry => true;
    public MobilePlatform Platform => MobilePlatform.Android;

    /// <summary>
    /// Any result other than Success, such as services that are missing or need an update, turns
    /// push notifications off.
    /// </summary>
    private bool PlayServicesAvailableAvailable()
    {
        var resultCode = GoogleApiAvailability.Instance!.IsGooglePlayServicesAvailable(Application.Context!);

        return resultCode == ConnectionResult.Success;
    }
}
