using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A row that only shows a text, standing in for an empty list of entered items; it cannot be
    /// selected.
    /// </summary>
    public class PlaceholderEnteredItem : IEnteredItem
    {
        private readonly string text;

        public PlaceholderEnteredItem(string text)
        {
            this.text = text;
        }

        [JsonIgnore] public string DisplayDirection => string.Empty;
        [JsonIgnore] public string DisplayName => text;
        [JsonIgnore] public string Description => string.Empty;
        public bool IsInContainer { get; set; }
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public List<MessageViewModel> Messages => new List<MessageViewModel>();
        [JsonIgnore] public bool IsSelectionDisallowed => true;
        [JsonIgnore] public string SelectionDisallowedMessage => string.Empty;
    }
}
