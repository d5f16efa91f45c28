/*
 * Gives the app's storage paths on Android: data goes in the personal documents folder, and photos
 * go in a fixed subfolder of the app's external pictures directory.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Environment = System.Environment;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidFileSystem : IFileSystem
{
    public string DataPath => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    
    public string PhotosPath
    {
        get
        {
            var directory = Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures)!.AbsolutePath!;
            return Path.Combine(directory, MediaStorage.PhotosDirectoryName);
        }
    }
}
