/*
 * Difference reason code picker with a list of codes, a preselected code and a selection callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectReasonCodeAdapter : IModalAdapter
{
	List<DifferenceReasonCode> ReasonCodes { set; }
	DifferenceReasonCode SelectedReasonCode { set; }
	Action<DifferenceReasonCode> OnReasonCodeSelected { set; }
}
