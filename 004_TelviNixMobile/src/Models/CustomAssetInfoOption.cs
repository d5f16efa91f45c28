/*
 * Models one selectable option of a custom asset info type and searches lists of options by stored
 * value, either as text under a caller-chosen comparison or as a parsed integer. The
 * ISelectableItem members expose Id and DisplayName to generic pickers and are left out of JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class CustomAssetInfoOption : ISelectableItem
    {
        public int Id { get; set; }
        public int CustomAssetInfoTypeId { get; set; }
        public string DisplayName { get; set; }
        public string ValueToStore { get; set; }
        public int SortOrder { get; set; }

        [JsonIgnore]
        public int? ItemId => Id;

        [JsonIgnore]
        public string ItemDisplayName => DisplayName;

        [JsonIgnore]
        public string ItemDescription => null;
        
        /// <summary>
        /// Compares stored values while ignoring case, so "yes" and "YES" match.
        /// </summary>
        public bool MatchesValue(CustomAssetInfoOption option) => option.ValueToStore.Equals(ValueToStore, StringComparison.OrdinalIgnoreCase);
    }

    public static class EnumerableOfCustomAssetInfoOptionExtensions
    {
        public static CustomAssetInfoOption FirstMatchingTextValue(this IEnumerable<CustomAssetInfoOption> options, string value, StringComparison stringComparison) 
            => options.FirstOrDefault(option => option.ValueToStore.Equals(value, stringComparison));

        /// <summary>
        /// Returns null without looking at any option when value is not an integer; otherwise each
        /// stored value is converted and compared numerically.
        /// </summary>
        public static CustomAssetInfoOption FirstMatchingValueAsInteger(this IEnumerable<CustomAssetInfoOption> options, string value)
            => int.TryParse(value, out var integerValue)
                ? options.FirstOrDefault(option => option.ValueToStore.ToInvariantNullableInteger() == integerValue)
                : null;
    }
}
