/*
 * Marks an object that records the path where it is stored.
 */
namespace TelviNix.Mobile.Models
{
    public interface ICachable
    {
        string StoredPath { get; set; }
    }
}
