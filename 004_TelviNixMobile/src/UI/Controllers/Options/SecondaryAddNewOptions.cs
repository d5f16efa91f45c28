/*
 * Holds one flag, CollectOrderItemOwnerFlag, which is false unless set.
 */
namespace TelviNix.Mobile.UI.Controllers.Options;

public class SecondaryAddNewOptions : IControllerOptions
{
    public bool CollectOrderItemOwnerFlag { get; set; }
}
