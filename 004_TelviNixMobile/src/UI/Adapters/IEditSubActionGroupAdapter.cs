/*
 * A modal that lists sub-action options and reports each selection change with the affected
 * option.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditSubActionGroupAdapter : IModalAdapter
    {
        List<SubActionOption> SubActionOptions { set; }

        Action<SubActionOption> OptionSelectionChanged { set; }
    }
}
