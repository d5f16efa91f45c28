/*
 * Data bag for adding new assets: ownership, product code and entries, plus a flag and its
 * inverted, read-only mirror for binding.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class AddNewDetails
    {
        public Ownership Ownership { get; set; }
        public ProductCode ProductCode { get; set; }
        public IEnumerable<AssetEntry> Assets { get; set; }
        public bool HideAssetProperties { get; set; }
        public bool ShowAssetProperties => !HideAssetProperties;
    }
}
