/*
 * Shows complaint reasons as plain strings. The view reports a pick by its index into the Reasons
 * sequence last set.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryComplaintSelectReasonAdapter: ISecondaryWorkflowAdapter
    {
        IEnumerable<string> Reasons { set; }

        Action<int> ItemSelectedAtIndex { set; }
    }
}
