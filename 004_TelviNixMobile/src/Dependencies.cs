/*
 * Init registers code-page encodings so Encoding can supply them.
 */
using System.Text;

namespace TelviNix.Mobile
{
    public static class Dependencies
    {
        public static void Init()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
