/*
 * Cancellation reason picker that needs connectivity. The controller sets the codes and the
 * preselected code, and picks are reported through OnReasonCodeSelected.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectCancelReasonCodeAdapter : IRequireNetworkConnectivity, IModalAdapter
{
    List<OrderCancellationReasonCode> ReasonCodes { set; }
    OrderCancellationReasonCode SelectedReasonCode { set; }
    Action<OrderCancellationReasonCode> OnReasonCodeSelected { set; }
}
