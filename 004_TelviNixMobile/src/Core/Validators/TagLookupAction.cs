/*
 * Three outcomes a tag lookup can take: keep looking, stop, or return the scanned asset.
 */
namespace TelviNix.Mobile.Core.Validators;

public enum TagLookupAction
{
    ContinueLookup,
    StopLookup,
    ReturnScannedAsset
}
