/*
 * Returns the input text with terms swapped by the implementing lookup service.
 */
namespace TelviNix.Mobile.Localization
{
    public interface ITermLookupService
    {
        string Replace(string input);
    }
}
