/*
 * Configures a scanning screen with accepted item types, a prefix and allowed values, date bounds,
 * a quantity limit and notification flags, plus a callback that takes a list of scanned items.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class ScanItemsOptions : IControllerOptions
    {
        #region Properties

        public string Title { get; set; }

        public string Instructions { get; set; }

        public ScanItemType[] ItemTypes { get; set; }
        public string OverridePrefix { get; set; }
        public IEnumerable<string> AllowableValues { get; set; }

        public DateTime? MinDate { get; set; }
        public DateTime? MaxDate { get; set; }

        public int? MaxEntryQuantity { get; set; } = 1;
        public int? EmptyProductCodeIdFilter { get; set; }

        public bool NotifyUserOnSuccess { get; set; } = true;
        public bool NotifyUserOnError { get; set; } = true;

        /// <summary>
        /// This write-only shortcut replaces ItemTypes with a one-element array. JsonIgnore keeps
        /// it out of serialization, since ItemTypes already carries the value.
        /// </summary>
        [JsonIgnore]
        public ScanItemType ItemType { set => ItemTypes = new ScanItemType[] { value }; }

        /// <summary>
        /// Sets both notification flags to the same value in one assignment.
        /// </summary>
        [JsonIgnore]
        public bool NotifyUser { set => (NotifyUserOnError, NotifyUserOnSuccess) = (value, value); }

        [JsonIgnore]
        public Action<List<ScannedItem>> OnDismiss { get; set; }

        #endregion Properties
    }
}
