/*
 * Pre is 0, so an unset value means Pre; Both uses -1.
 */
namespace TelviNix.Mobile.Models;

public enum DynamicFormDisplayCondition
{
    Both = -1,
    Pre = 0,
    Post = 1
}
