/*
 * A message text with an optional color, which is null when none is given.
 */
using System.Drawing;

namespace TelviNix.Mobile.Models
{
    public class MessageViewModel
    {
        public string Text { get; set; }
        public Color? Color { get; set; }
        
        public MessageViewModel(string messageText, Color? color = null)
        {
            Text = messageText;
            Color = color;
        }
    }
}
