/*
 * Describes a local database file: its path, type, refresh interval, the app version it was
 * installed with and its validity table.
 */
using System;

namespace TelviNix.Mobile.Models
{
    public class MobileDatabase
    {
        public string Path { get; set; }
        public TimeSpan RefreshInterval { get; set; }
        public DatabaseType DatabaseType { get; set; }
        public string InstalledWithAppVersion { get; set; }
        public string ValidityTable { get; set; }    
    }
}
