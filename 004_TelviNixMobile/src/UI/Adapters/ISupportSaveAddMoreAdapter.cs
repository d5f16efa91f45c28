/*
 * Adds an async save-and-add-more callback and its enable flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISupportSaveAddMoreAdapter : IActionAdapter
{
	Func<Task> SaveAddMore { set; }
	bool EnableSaveAddMore { set; }
}
