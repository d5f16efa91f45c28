/*
 * Implements the persistence interface directly over System.IO file and directory calls, plus a
 * temp-file area under the app data path. Temp paths are built as DataPath/Temp/<category>.
 * GetTempFile creates that folder and returns a new GUID-named path inside it, and CleanUpTemp
 * empties it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidPersistence : IPersistence
{
    private IFileSystem fileSystem;

    /// <summary>
    /// Resolved from IoC on first use instead of in the constructor, so only the temp-file methods
    /// need IFileSystem to be registered.
    /// </summary>
    private IFileSystem FileSystem => fileSystem ??= IoC.Resolve<IFileSystem>();

    public bool FileExists(string path)
    {
        return File.Exists(path);
    }

    public void DeleteFile(string path)
    {
        File.Delete(path);
    }

    public void DeleteFileIfExists(string path)
    {
        if (FileExists(path))
        {
            DeleteFile(path);
        }
    }

    public DateTime GetCreationTimeUtc(string path)
    {
        return File.GetCreationTimeUtc(path);
    }

    public void WriteAllBytes(string path, byte[] bytes)
    {
        File.WriteAllBytes(path, bytes);
    }

    public bool DirectoryExists(string path)
    {
        return Directory.Exists(path);
    }

    public void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    public void WriteAllText(string path, string data)
    {
        File.WriteAllText(path, data);
    }

    public IEnumerable<string> GetFiles(string path, string searchPattern)
    {
        return Directory.GetFiles(path, searchPattern);
    }

    /// <summary>
    /// Returns null instead of throwing when the file is missing.
    /// </summary>
    public string ReadAllText(string path)
    {
        if (FileExists(path))
        {
            return File.ReadAllText(path);
        }
        return null;
    }

    public string GetTempFile()
    {
        return GetTempFile("Temp");
    }

    /// <summary>
    /// Only the directory is created; the file does not exist until the caller writes it. With the
    /// default category the path looks like DataPath/Temp/Temp/&lt;guid&gt;.
    /// </summary>
    public string GetTempFile(string category)
    {
        var tempPath = Path.Combine(FileSystem.DataPath, "Temp", category);
        CreateDirectory(tempPath);
        return Path.Combine(tempPath, Guid.NewGuid().ToString());
    }

    /// <summary>
    /// Deletes only the files directly inside the category folder; subfolders and the folder itself
    /// remain.
    /// </summary>
    public void CleanUpTemp(string category)
    {
        var tempPath = Path.Combine(FileSystem.DataPath, "Temp", category);
        if (!DirectoryExists(tempPath))
        {
            return;
        }

        foreach (var file in GetFiles(tempPath, "*"))
        {
            DeleteFile(file);
        }
    }

    public void AppendAllText(string path, string text)
    {
        File.AppendAllText(path, text);
    }
}
