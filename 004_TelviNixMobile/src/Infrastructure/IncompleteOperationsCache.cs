/*
 * File cache of OperationContext entries, passing the name IncompleteOperationsCache to its base.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class IncompleteOperationsCache : FileCache<OperationContext>
    {
        public IncompleteOperationsCache() : base("IncompleteOperationsCache", null!)
        {
        }
    }
}
