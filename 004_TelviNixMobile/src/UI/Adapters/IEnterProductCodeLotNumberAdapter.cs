/*
 * Collects lot numbers one by one. The view shows the lots gathered so far and a scannable current
 * input, with add handlers and a warning line.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterProductCodeLotNumberAdapter: ISecondaryWorkflowAdapter
    {
        IEnumerable<string> CollectedLotNumbers { set; }

        Input<ScannedItem> CurrentLotNumber { set; }

        Action AddLotNumber { set; }

        Func<Task> ScanLotNumber { set; }

        Action AddLotNumberClicked { set; }

        string WarningMessage { set; }
    }
}
