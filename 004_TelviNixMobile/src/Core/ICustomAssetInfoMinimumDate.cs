/*
 * Exposes the default minimum date for custom asset info values.
 */
namespace TelviNix.Mobile.Core;

public interface ICustomAssetInfoMinimumDate
{
    DateTime Default { get; }
}
