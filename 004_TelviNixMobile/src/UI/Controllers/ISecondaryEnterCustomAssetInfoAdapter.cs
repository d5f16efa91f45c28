/*
 * Custom asset info entry screen used as a secondary workflow step; takes its fields.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface ISecondaryEnterCustomAssetInfoAdapter : ISecondaryWorkflowAdapter
    {
        IEnumerable<CustomAssetInfoField> CustomAssetInfoFields { set; }
    }
}
