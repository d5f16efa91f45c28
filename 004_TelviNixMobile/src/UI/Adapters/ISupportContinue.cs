/*
 * Flag that can be read and written to mark whether the screen may continue.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISupportContinue
{
	bool CanContinue { get; set; }
}
