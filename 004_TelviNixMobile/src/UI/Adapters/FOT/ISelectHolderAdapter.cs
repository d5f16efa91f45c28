/*
 * Setter-only view surface for choosing a holder: the list and current selection to show, plus
 * callbacks for a pick and for starting a scan.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters.FOT
{
    public interface ISelectHolderAdapter : IActionAdapter
    {
        System.Collections.Generic.List<Holder> Holders
        {
            set;
        }

        Action<Holder> HolderSelected
        {
            set;
        }

        Holder SelectedHolder
        {
            set;
        }

        Func<Task> ScanHolder
        {
            set;
        }
    }
}
