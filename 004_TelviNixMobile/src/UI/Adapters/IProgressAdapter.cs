/*
 * Progress view that shows a percentage both as a number and as text, and can override its title.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IProgressAdapter : IFragmentAdapter
{
    int CompletionPercentage { set; }
    string? CompletionPercentageString { set; }
    string? TitleOverride { set; }
}
