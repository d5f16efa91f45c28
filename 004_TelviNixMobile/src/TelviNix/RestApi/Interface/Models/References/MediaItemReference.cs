/*
 * Refers to a stored media item by TId, with its URL, original file name and creation time.
 */
namespace TelviNix.RestApi.Interface.Models.References
{
    public class MediaItemReference
    {
        public int TId { get; set; }

        public string Url { get; set; }

        public string OriginalFileName { get; set; }

        public System.DateTime CreatedDate { get; set; }
    }
}
