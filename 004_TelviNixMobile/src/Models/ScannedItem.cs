/*
 * Holds a tag value with how it was entered, plus an optional matched item and compound pattern
 * results, stamped with the UTC creation time. Factory methods build items for manual, prefixed or
 * hardware-scanned entry. Clone gives a copy whose results list can change without touching the
 * original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.Models
{
    public class ScannedItem
    {
        public ScannedItem()
        {
            EnteredAt = DateTime.UtcNow;
        }
        
        public Tag Tag { get; set; }
        public object Item { get; set; }
        public DateTime EnteredAt { get; set; }
        public IEnumerable<CompoundPatternResult> CompoundResult { get; set; }
        
        public static ScannedItem Empty() => WithTag(string.Empty);
        /// <summary>
        /// The entry method defaults to Manual; only FromHardwareScan sets Scanned.
        /// </summary>
        public static ScannedItem WithTag(string tagValue, EntryMethod entryMethod = EntryMethod.Manual)
            => new ScannedItem { Tag = new Tag { Value = tagValue, EntryMethod = entryMethod } };
        /// <summary>
        /// The prefix goes in front of the value: prefix "AB" and value "123" give the tag value
        /// "AB123".
        /// </summary>
        public static ScannedItem WithTag(string tagValue, string scanPrefix, EntryMethod entryMethod = EntryMethod.Manual) => new ScannedItem { Tag = new Tag { Value = scanPrefix + tagValue, EntryMethod = entryMethod } };
        public static ScannedItem FromHardwareScan(string value) => new ScannedItem { Tag = new Tag { EntryMethod = EntryMethod.Scanned, Value = value } };
        
        public bool HasSameTag(ScannedItem otherItem)
        {
            if (otherItem == null) return false;

            // Two null tags count as the same, but a null tag on only one side does not.
            return Tag?.Equals(otherItem.Tag) ?? otherItem.Tag == null;
        }

        public static ScannedItem Clone(ScannedItem scannedItem)
        {
            if (scannedItem == null) return null;

            // EnteredAt is copied over the constructor's fresh timestamp, so the clone keeps the
            // original entry time; Item is the same object, not a copy.
            return new ScannedItem
            {
                Tag = Tag.Clone(scannedItem.Tag),
                CompoundResult = scannedItem.CompoundResult?.ToList(),
                EnteredAt = scannedItem.EnteredAt,
                Item = scannedItem.Item
            };
        }
    }

    public static class ScannedItemExtensions
    {
        public static string TagValueOrDefault(this ScannedItem item) => item?.Tag?.Value;
    }
}
