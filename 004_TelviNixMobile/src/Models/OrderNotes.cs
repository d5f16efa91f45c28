/*
 * Pairs a label with its notes text.
 */
namespace TelviNix.Mobile.Models
{
    public class OrderNotes
    {
        public string Label { get; set; }
        public string Notes { get; set; }
    }
}
