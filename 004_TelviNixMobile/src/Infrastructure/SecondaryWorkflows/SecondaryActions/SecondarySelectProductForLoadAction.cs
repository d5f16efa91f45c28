/*
 * Applies the inherited lot-number view rules unchanged to the workflows that select a product and
 * quantity for loading.
 */
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondarySelectProductForLoadAction : SecondaryLotNumberAction
{
}
