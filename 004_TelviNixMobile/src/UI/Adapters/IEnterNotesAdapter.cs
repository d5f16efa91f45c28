/*
 * A modal whose only member is the bound note input.
 */
using System;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterNotesAdapter: IModalAdapter
    {
        Input<String> Note { set; }
    }
}
