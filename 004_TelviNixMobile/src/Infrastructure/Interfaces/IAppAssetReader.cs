/*
 * Reads a shared asset's contents and returns them as a string.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IAppAssetReader
{
    string GetAssetAsString(SharedAsset sharedAsset);
}
