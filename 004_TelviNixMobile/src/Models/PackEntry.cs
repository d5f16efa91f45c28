/*
 * An asset entry that is a pack, holding the entries packed inside it, starting empty.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class PackEntry : AssetEntry
    {        
        public List<AssetEntry> AssetsInPack { get; set; } = new List<AssetEntry>();
    }
}
