/*
 * Scopes search suppression: construction sets ShouldSuppressSearch to true and Dispose sets it to
 * false, so a using block covers the suppressed span.
 */
namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class SearchSuppression : IDisposable
    {
        readonly ISuppressibleSearch suppressible;

        public SearchSuppression(ISuppressibleSearch suppressible)
        {
            this.suppressible = suppressible;
            suppressible.ShouldSuppressSearch = true;
        }

        public void Dispose()
        {
            suppressible.ShouldSuppressSearch = false;
        }
    }
}
