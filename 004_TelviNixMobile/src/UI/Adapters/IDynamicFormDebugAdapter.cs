/*
 * A modal whose only member is write-only debug text.
 */
namespace TelviNix.Mobile.UI.Adapters
{
   public interface IDynamicFormDebugAdapter : IModalAdapter
    {
        string DebugText { set; }
    }
}
