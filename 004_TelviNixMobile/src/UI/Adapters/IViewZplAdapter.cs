/*
 * Modal showing instructions that can post a byte payload to a URL.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IViewZplAdapter : IModalAdapter
    {
        string Instructions { set; }

        void PostUrl(string url, byte[] data);
    }
}
