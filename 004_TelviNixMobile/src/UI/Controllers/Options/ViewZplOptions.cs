/*
 * Supplies a view title, raw post data bytes, instructions and a height in inches for the ZPL
 * view.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ViewZplOptions : IControllerOptions
    {
        public string ViewTitle { get; set; }
        public byte[] PostData { get; set; }

        public string Instructions { get; set; }

        public int HeightInInches { get; set; }
    }
}
