/*
 * Carries one LotLabelReprintReason, which is the enum default unless set.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

using Models;
public class SelectLotLabelReprintReasonOptions : IControllerOptions
{
    public LotLabelReprintReason ReprintReason { get; set; }
}
