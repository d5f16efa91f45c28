/*
 * Uploads the media files attached to an action in batches and removes each batch locally once the
 * server accepts it. A failed batch does not stop the remaining ones; all failures are reported
 * together at the end.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

public class UploadPhotosAction : PersistedAction
{
    private readonly MediaService service;

    private const int MediaBatchSize = 5;

    /// <summary>
    /// Builds the delivery-photo upload action with no action config and a geolocation service that
    /// does nothing.
    /// </summary>
    public UploadPhotosAction(
        ActionState actionState) : base(MobileAction.UploadDeliveryPhotosAction, null, actionState, new NoOpGeolocationService())
    {
        service = IoC.Resolve<MediaService>();
    }

    public UploadPhotosAction(
        MobileAction mobileAction,
        ActionConfig actionConfig,
        ActionState actionState,
        IGeolocationService geolocationService) : base(mobileAction, actionConfig, actionState, geolocationService)
    {
        service = IoC.Resolve<MediaService>();
    }

    public override async Task SaveAsync(ServerConfiguration serverConfig)
    {
        var uploadExceptions = new List<Exception>();
        // ToList fixes the batches up front, because successful batches remove items from
        // ActionMediaFiles during the loop. For example, 12 files give batches of 5, 5 and 2.
        var batches = ActionMediaFiles.Chunk(MediaBatchSize).ToList();

        foreach (var mediaFiles in batches)
        {
            try
            {
                var response = await service.UploadMedia(mediaFiles.ToList());

                if (!response.ProcessingComplete)
                {
                    throw new Exception(response.ResponseStatus.ErrorCode);
                }

                // Entries are matched by file name, and local files are deleted only after the
                // server reports processing complete. A failed batch keeps both its list entries
                // and its files.
                ActionMediaFiles.RemoveAll(am => mediaFiles.Any(b => b.FileName == am.FileName));

                foreach (var photo in mediaFiles.Where(am => File.Exists(am.FullPath)))
                {
                    File.Delete(photo.FullPath);
                }
            }
            catch (Exception ex)
            {
                uploadExceptions.Add(ex);
            }
        }

        if (uploadExceptions.Any())
        {
            throw new AggregateException("One or more batches failed to upload.", uploadExceptions);
        }
    }

    public override bool RequiresWifiOrPermission => true;
}
