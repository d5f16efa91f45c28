/*
 * An IEnteredAsset entry for a container, with a name, quantity, description and in-container
 * flag. Its selection is never disallowed.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class AssetContainerItem : IEnteredAsset
    {
        /// <summary>
        /// DisplayDirection, IsNotInContainer and Messages have no setter or initializer, so they
        /// stay null, false and null.
        /// </summary>
        public string DisplayDirection { get; }

        public string DisplayName { get; set; }

        public int DisplayQuantity { get; set; }

        public string Description { get; set; }

        public bool IsInContainer { get; set; }

        public bool IsNotInContainer { get; }

        public List<MessageViewModel> Messages { get; }

        public bool IsSelectionDisallowed => false;

        public string SelectionDisallowedMessage => string.Empty;
    }
}
