/*
 * Turns a file path into a content URI through AndroidX FileProvider, using the package name plus
 * ".fileprovider" as the authority. That authority must match a provider declared for the app.
 */
using Android.App;
using Android.Content;
using Android.Net;
using AndroidX.Core.Content;
using Java.IO;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public static class ApplicationFileProvider
{
    private static string Authority { get; } = Application.Context.PackageName + ".fileprovider";

    public static Android.Net.Uri GetContentUriFor(Context context, string path)
    {
        return FileProvider.GetUriForFile(
            context,
            Authority,
            new Java.IO.File(path)
        );
    }
}
