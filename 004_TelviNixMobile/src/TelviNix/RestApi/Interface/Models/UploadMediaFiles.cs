using System;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Uploads media files (sent with the request as files) for the record of a media association.
    /// </summary>
    [Route("/media/{MediaAssociationId}", "POST")]
    public class UploadMediaFiles : IReturn<UploadMediaFilesResponse>
    {
        public Guid MediaAssociationId { get; set; }
    }

    /// <summary>
    /// ProcessingComplete is set once the server has stored every file of the request.
    /// </summary>
    public class UploadMediaFilesResponse : IHasResponseStatus
    {
        public bool ProcessingComplete { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
