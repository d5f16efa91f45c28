/*
 * Stores UnfinishedAction items in a PersistentStack under fixed cache names.
 */
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure
{
    public class UnfinishedActionStack : PersistentStack<UnfinishedAction>
    {
        public UnfinishedActionStack()
           : base("UnfimishedActions", "unfinishedactionstack")
        { }
    }
}
