/*
 * Identifiers of the shared assets PagedJs and PagedJsFix.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public enum SharedAsset
{
    PagedJs,
    PagedJsFix
}
