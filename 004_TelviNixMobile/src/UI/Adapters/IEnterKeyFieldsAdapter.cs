/*
 * A key field entry screen that validates assets online, supports voice entry, and exposes its key
 * field component.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterKeyFieldsAdapter: IOnlineAssetValidationAdapter, IVoiceEntrySupportedAdapter
    {
        IEnterKeyFieldsComponentAdapter EnterKeyFieldsComponent { get; }
    }
}
