/*
 * Chooses whether an asset lookup targets the department itself or its parent or sibling.
 */
namespace TelviNix.Mobile.Models
{
    public enum AssetDepartmentLookups
    {
        AssetAtDepartment = 0,
        AssetAtParentOrSibling = 1
    }
}
