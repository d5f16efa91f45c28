// Stand-in for the Android implementation of MAUI Essentials' MediaPicker, which the net10.0
// Microsoft.Maui.Essentials package lacks (there every call throws). The host has a camera without a
// picture to see, and a gallery without photos: a photo taken is a blank picture (a black JPEG) in
// the app's files, and picking from the gallery finds nothing, as when the user backs out.
// Videos are not taken. Platform.Init installs it.
using Android.App;
using Android.Graphics;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

    internal sealed class AndroidMediaPicker : IMediaPicker
    {
        public bool IsCaptureSupported => true;

        public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
        {
            var folder = System.IO.Path.Combine(Application.Context.FilesDir.AbsolutePath, "camera");
            Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, $"IMG_{DateTime.Now:yyyyMMdd_HHmmssfff}.jpg");
            using (var picture = Bitmap.CreateBitmap(640, 480, Bitmap.Config.Argb8888))
            using (var file = File.Create(path))
            {
                picture.Compress(Bitmap.CompressFormat.Jpeg, 90, file);
            }

            return Task.FromResult(new FileResult(path, "image/jpeg"));
        }

        public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);

        public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());

        public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);

        public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());

        public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => throw new FeatureNotSupportedException();
    }
