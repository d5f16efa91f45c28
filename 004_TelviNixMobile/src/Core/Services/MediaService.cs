using TelviNix.Mobile.Models;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services;

/// <summary>
/// Uploads an action's media files (photos) to the server.
/// </summary>
public class MediaService : BaseService
{
    /// <summary>
    /// Sends the files in one request, under the media association of the first file; a server
    /// error is thrown.
    /// </summary>
    public Task<UploadMediaFilesResponse> UploadMedia(List<ActionMediaFile> mediaFiles)
    {
        var request = new UploadMediaFiles
        {
            MediaAssociationId = mediaFiles.First().MediaAssociationId
        };

        return PostFilesWithRequestAndThrowIfError(request, mediaFiles.Select(m => m.FullPath));
    }
}
