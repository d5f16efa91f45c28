/*
 * Holds a data string together with the path where it was stored.
 */
namespace TelviNix.Mobile.UI.Actions;

public class InvalidItem
{
    public string Data { get; set; }
    public string StoredPath { get; set; }
}
