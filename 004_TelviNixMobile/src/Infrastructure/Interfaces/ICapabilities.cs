/*
 * Read-only feature flags that tell shared code what the current device supports, plus the
 * MobilePlatform it runs on.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface ICapabilities
{
    bool CanVibrate { get; }
    bool HasTorch { get; }
    bool CanShowHyperlinksOnLoginScreen { get; }
    bool CanPrint { get; }
    bool CanUseBluetoothLeRfid { get; }
    bool CanUseHtmlReceipt { get; }
    bool SupportsPushNotifications { get; }
    bool CanUseSingleSignOut { get; }
    bool SupportsVoiceEntry { get; }
    MobilePlatform Platform { get; }
}
