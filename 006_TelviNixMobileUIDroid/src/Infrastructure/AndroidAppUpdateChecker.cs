/*
 * Decides whether the installed app must be updated by comparing the device SDK level and the
 * package version code against the thresholds in UpdateInfo. Any exception counts as no update
 * needed.
 */
using System.Runtime.Versioning;
using Android.Content.PM;
using Android.OS;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidAppUpdateChecker : IAppUpdateChecker
{
    public bool IsUpdateRequired(UpdateInfo info)
    {
        try
        {
            var androidSdkVersion = Build.VERSION.SdkInt;

            PackageInfo appInfo;
            
            // The PackageInfoFlags overload is used from API 33; older devices use the int-flags
            // overload.
            if (OperatingSystem.IsAndroidVersionAtLeast(33))
            {
                appInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(
                    Android.App.Application.Context.PackageName, PackageManager.PackageInfoFlags.Of(0));
            }
            else
            {
                appInfo = Android.App.Application.Context.PackageManager.GetPackageInfo(
                    Android.App.Application.Context.PackageName, 0);
            }
            
            // LongVersionCode is read from API 28 on; earlier devices use the int VersionCode.
            var androidAppVersion = OperatingSystem.IsAndroidVersionAtLeast(28)
                ? appInfo.LongVersionCode
                : appInfo.VersionCode;

            // Both conditions must hold: SDK 30 with minimum 26, and installed version 41 below
            // required 42, gives true.
            return (int)androidSdkVersion >= info.MinAndroidSdkVersion && androidAppVersion < info.AndroidAppVersion;
        }
        catch
        {
            return false;
        }
    }
}
