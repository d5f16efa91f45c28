/*
 * Adds to receipt actions a method that returns the receipt as HTML.
 */
namespace TelviNix.Mobile.UI.Actions {
	public interface IActionWithHtmlReceipt : IActionWithReceipt {
		string GetHtmlReceipt();
	}
}
