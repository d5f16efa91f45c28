/*
 * View model for one custom asset info field. It pairs the field's type definition with a string
 * input, exposes the type's name, format and data type, and loads selectable options on first use.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.ViewModels
{
    public class KeyField
    {
        public CustomAssetInfoType CustomAssetInfoType { get; set; }
        
        public Input<string> Input { get; set; }

        private readonly Lazy<List<CustomAssetInfoOption>> options;

        [JsonIgnore]
        public string Label => CustomAssetInfoType.Name;

        [JsonIgnore]
        public string FormatString => CustomAssetInfoType.FormatString;

        [JsonIgnore]
        public DataType DataType => CustomAssetInfoType.DataType;

        public KeyField()
        {
            // The options are fetched through the IoC container only on the first read of Options,
            // using the type's Id at that moment, so CustomAssetInfoType must be set by then.
            this.options = new Lazy<List<CustomAssetInfoOption>>(() =>
            {
                return IoC.Resolve<CustomAssetInfoOptionsRepository>().GetOptionsByTypeId(this.CustomAssetInfoType.Id);
            });
        }

        public List<CustomAssetInfoOption> Options => options.Value;

        /// <summary>
        /// Reads and writes go straight through to Input, so Input must be assigned first.
        /// </summary>
        public string Value
        {
            get => Input.Value;
            set => Input.Value = value;
        }

        public bool IsDate()
        {
            return DataType == DataType.Date || DataType == DataType.DateOnly;
        }
    }
}
