/*
 * What to initialize: everything, just the product code component, or just the owner flag
 * component.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum InitializationModes
    {
        InitAll,
        InitProductCodeComponent,
        InitOwnerFlagComponent
    }
}
