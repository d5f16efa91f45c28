/*
 * Supplies Android-specific preference values on top of BasePreferencesManager. The hostname
 * default comes from the properties reader, the app version from the package manager, and the
 * user-agent string from device build fields. The install flag is kept in the default shared
 * preferences.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Preference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using ServiceStack;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidPreferencesManager : BasePreferencesManager
{
    private readonly IPropertiesReader propertiesReader;
    private readonly ISharedPreferences prefManager;

    public AndroidPreferencesManager(IPropertiesReader propertiesReader)
        : base(propertiesReader)
    {
        this.propertiesReader = propertiesReader;
        prefManager = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
    }

    protected override T GetDefaultFor<T>(string key)
    {
        T defaultValue;
        // Only the host_name key has a non-default fallback; every other key falls back to
        // default(T).
        if (key == "host_name")
        {
            defaultValue = propertiesReader.DefaultHostname.CastAs<T>();
        }
        else
        {
            defaultValue = default;
        }

        return defaultValue;
    }

    public override string UserAgent
    {
        get
        {
            var release = Build.VERSION.Release;
            var brand = FormatForUserAgent(Build.Brand);
            // When brand and manufacturer match ignoring case, the manufacturer part is left
            // empty, which gives ":abc" instead of "abc:abc".
            if (string.Equals(brand, FormatForUserAgent(Build.Manufacturer), System.StringComparison.OrdinalIgnoreCase))
            {
                brand = ":" + brand;
            }
            else
            {
                brand = FormatForUserAgent(Build.Manufacturer) + ":" + brand;
            }
            brand = brand + ":" + FormatForUserAgent(Build.Model) + ":" + FormatForUserAgent(Build.Device);
            // For example, version 1.2, release 13, brand ":abc", model "m1" and device "d1" give
            // "TAMobile/1.2 (Android/13; :abc:m1:d1)".
            var useragent = "TAMobile/{0} (Android/{1}; {2})".FormatUsing(AppVersion, release, brand);
            if (useragent.Length > 200)
            {
                // Cuts the result to exactly 200 characters by removing the overflow from the end
                // of the brand segment; a 230-character agent loses the last 30. If the segment is
                // shorter than the overflow, the whole device part is left out.
                var extra = useragent.Length - 200;
                if (brand.Length >= extra)
                {
                    brand = brand.Substring(0, brand.Length - extra);
                    return "TAMobile/{0} (Android/{1}; {2})".FormatUsing(AppVersion, release, brand);
                }
                else
                {
                    return "TAMobile/{0} (Android/{1})".FormatUsing(AppVersion, release);
                }
            }
            else
            {
                return useragent;
            }
        }
    }

    private string FormatForUserAgent(string data)
    {
        if (!ServiceStack.StringExtensions.IsNullOrEmpty(data))
        {
            // Colons are removed because they separate the brand fields. Parentheses become
            // brackets so they cannot end the bracketed device section early.
            return data.Replace("(", "[").Replace(")", "]").Replace(":", string.Empty).Trim();
        }
        return string.Empty;
    }

    public override string AppVersion
    {
        get
        {
            // API 33 and above need the PackageInfoFlags overload; older versions use the overload
            // that takes integer flags.
            var packageInfo = OperatingSystem.IsAndroidVersionAtLeast(33)
                ? Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, PackageManager.PackageInfoFlags.Of(0))
                : Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, (PackageInfoFlags)0);
            return packageInfo?.VersionName;
        }
    }

    public override string InstallFlag
    {
        get => prefManager.GetString("install_flag", null);
        // Apply updates the in-memory preferences at once and writes to disk in the background.
        set => prefManager.Edit().PutString("install_flag", value).Apply();
    }
}
