/*
 * Wraps a single flag reporting whether something is in use.
 */
namespace TelviNix.Mobile.Core.Responses
{
    public class InUseResponse
    {
        public InUseResponse(bool inUse)
        {
            InUse = inUse;
        }
        public bool InUse { get; set; }
    }
}
