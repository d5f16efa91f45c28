/*
 * Carries a rack id and an asset family id as settable integers, nothing more.
 */
namespace TelviNix.Mobile.UI.Actions;


public class RackFillOptions
{
    public int RackId { get; set; }
    public int AssetFamilyId { get; set; }

}
