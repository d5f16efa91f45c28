/*
 * Pairs a stored value with the text shown for it.
 */
namespace TelviNix.Mobile.UI.Controllers
{
	public class OptionItem
	{
		public string Value { get; set; }
		public string Display { get; set; }
	}
}
