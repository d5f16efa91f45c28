/*
 * The two mobile platforms the app tells apart.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum MobilePlatform
{
    Android,
    iOS
}
