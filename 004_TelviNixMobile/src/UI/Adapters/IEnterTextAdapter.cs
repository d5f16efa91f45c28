/*
 * A modal holding one text value that the caller can both set and read back.
 */
namespace TelviNix.Mobile.UI.Adapters
{
	public interface IEnterTextAdapter: IModalAdapter
    {
        string EnteredText { get; set; }
    }
}
