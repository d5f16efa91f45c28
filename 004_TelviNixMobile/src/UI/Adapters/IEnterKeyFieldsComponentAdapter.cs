/*
 * A key field form that requires network connectivity. It holds instructions, an optional
 * scannable serial number, and a set of custom asset info fields.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterKeyFieldsComponentAdapter: IRequireNetworkConnectivity
    {
        String Instructions { set; }

        Input<string> SerialNumber { set; }

        Func<Task> ScanSerialNumber { set; }

        bool ShowSerialNumber { set; }

        IEnumerable<CustomAssetInfoField> KeyFields { set; }
    }
}
