/*
 * Gives the base paths for app data and for stored photos.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IFileSystem
{
    string DataPath { get; }
    string PhotosPath { get; }
}
