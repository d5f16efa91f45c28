/*
 * File-system abstraction for existence checks, deletion, byte and text writes, appends, reads,
 * directory creation, file listing by search pattern and temporary files.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IPersistence
{
    bool FileExists(string path);
    void DeleteFile(string path);
    /// <summary>
    /// Variant of DeleteFile for paths that may not exist.
    /// </summary>
    void DeleteFileIfExists(string path);
    void WriteAllBytes(string path, byte[] bytes);
    bool DirectoryExists(string path);
    void CreateDirectory(string path);
    void WriteAllText(string path, string data);
    IEnumerable<string> GetFiles(string path, string searchPattern);
    string ReadAllText(string path);
    void AppendAllText(string path, string text);
    string GetTempFile();
}
