/*
 * Base class for loggers whose level methods (Verbose, Info, Warn, Error) are left to subclasses.
 * This class reads and deletes one debug log file, DataPath/DebugLog/debuglog.txt, through the
 * injected persistence service. Both file operations take the same static lock, so they never
 * overlap, even across separate logger instances. Both also swallow exceptions.
 */
using System;
using System.IO;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{

    public abstract class FileLogger : ILogger
    {
        private readonly IFileSystem fileSystem;
        private readonly IPersistence persistence;

        /// <summary>
        /// Static, so every FileLogger instance, whatever its subclass, shares one lock over the
        /// single log file.
        /// </summary>
        private static readonly object lockObj = new object();
        public const bool EnableDebugLog = false;

        protected FileLogger(IFileSystem fileSystem, IPersistence persistence)
        {
            this.fileSystem = fileSystem;
            this.persistence = persistence;
        }

        private string DebugLogPath => Path.Combine(fileSystem.DataPath, "DebugLog");
        private string DebugLogFile => Path.Combine(DebugLogPath, "debuglog.txt");

        protected void LogToFile(string message)
        {
        }
        
        public string ReadLog()
        {
            try
            {
                lock (lockObj)
                {
                    // Null means either that the file is missing or that the read failed; callers
                    // cannot tell which.
                    return persistence.FileExists(DebugLogFile) ? persistence.ReadAllText(DebugLogFile) : null;
                }
            }
            catch
            {
                return null;
            }
        }

        public void ClearLog()
        {
            try
            {
                lock (lockObj)
                {
                    persistence.DeleteFileIfExists(DebugLogFile);
                }
            }
            catch
            {
                // Ignore - it is only debug logs...
            }
        }

        public abstract void Verbose(string message);
        public abstract void Info(string message);
        public abstract void Warn(string message);
        public abstract void Error(string message, Exception ex);
        protected bool EnableDeviceLogging { get { return false; } }
    }
}
