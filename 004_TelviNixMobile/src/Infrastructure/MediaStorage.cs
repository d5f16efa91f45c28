namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Holds the folder name used for photo storage.
    /// </summary>
    public static class MediaStorage
    {
        /// <summary>
        /// 
        /// <para>
        /// The Photos directory is public and can be accessed by any app on the device. </para>
        /// https://developer.android.com/training/data-storage/use-cases#app-managed-files
        /// 
        /// </summary>
        public static string PhotosDirectoryName => "Photos";
    }
}
