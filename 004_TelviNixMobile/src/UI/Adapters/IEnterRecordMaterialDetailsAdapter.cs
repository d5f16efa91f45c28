/*
 * A material details screen over material code, quantity and lot lines. It has a lot number input
 * that can be locked and a scan handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterRecordMaterialDetailsAdapter: ISecondaryWorkflowAdapter
    {
        /// <summary>
        /// The quantity callback takes an int and the changed line, and returns an int to the view.
        /// </summary>
        Func<int, MaterialCodeQuantityLotLine, int> MaterialQuantityChanged { set; }

        List<MaterialCodeQuantityLotLine> Lines { set; }

        Input<String> LotNumber { set; }

        string WarningMessage { set; }

        bool CanEditLotNumber { set; }

        Func<Task> Scan { set; }
    }
}
