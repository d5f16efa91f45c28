/*
 * Couples a custom asset-info type with a string input and exposes the type's options. The options
 * list is loaded once, on first access, by that type's id, or 0 when no type is set. A null
 * repository result becomes an empty list. Changing CustomAssetInfoType afterwards does not reload
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class CustomAssetInfoField
    {
        private readonly System.Lazy<List<CustomAssetInfoOption>> options;

        public CustomAssetInfoType CustomAssetInfoType { get; set; }
        public Input<string> Input { get; set; }

        /// <summary>
        /// The derived properties are marked JsonIgnore so Json.NET serializes only the type and
        /// input.
        /// </summary>
        [JsonIgnore]
        public string Label => CustomAssetInfoType?.Name;
        [JsonIgnore]
        public string FormatString => CustomAssetInfoType.FormatString;
        [JsonIgnore]
        public DataType DataType => CustomAssetInfoType.DataType;

        public CustomAssetInfoField()
        {
            options = new System.Lazy<List<CustomAssetInfoOption>>(() => 
            {
                return IoC.Resolve<CustomAssetInfoOptionsRepository>().GetOptionsByTypeId(CustomAssetInfoType?.Id ?? 0) ?? new List<CustomAssetInfoOption>();
            });
        }

        public List<CustomAssetInfoOption> Options => options.Value;
        public string Value { get => Input.Value; set => Input.Value = value; }
        /// <summary>
        /// Matches an option whose stored value equals the input text exactly; no match gives null.
        /// </summary>
        public CustomAssetInfoOption SelectedOption => options.Value.FirstOrDefault(o => o.ValueToStore == Value);
    }
}
