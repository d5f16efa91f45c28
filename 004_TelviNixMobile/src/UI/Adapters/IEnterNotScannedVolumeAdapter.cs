/*
 * A not-scanned volume screen over decimal lines. It has a precision limit, a list of volume units
 * of measure, and a callback for each changed line.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterNotScannedVolumeAdapter : ISecondaryWorkflowAdapter
    {
        List<DecimalLine> Lines { set; }

        Action<DecimalLine> VolumeChanged { set; }

        string Instructions { set; }

        DecimalPrecision MaximumPrecisionAllowed { set; }

        List<UnitOfMeasure> VolumeUnitsOfMeasure { set; }
    }
}
