/*
 * Display data shared by entered items: names, container membership, messages, and whether
 * selection is disallowed with an explanatory message.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public interface IEnteredItem
    {
        string DisplayDirection { get; }

        string DisplayName { get; }

        string Description { get; }

        bool IsInContainer { get; set; }

        bool IsNotInContainer { get; }

        List<MessageViewModel> Messages { get; }

        bool IsSelectionDisallowed { get; }

        string SelectionDisallowedMessage { get; }
    }
}
