/*
 * View that waits for a requested guide number. It shows the last-check and next-check times, runs
 * OnTimerElapsed on a timer and can show or hide the result once it is known.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAwaitRequestedGuideNumberResponseAdapter : IActionAdapter
{
    string Subtitle { set; }
    void HideGuideNumberResult();
    /// <summary>
    /// Pairs with HideGuideNumberResult; the label and value are shown together.
    /// </summary>
    void ShowGuideNumberResult(string label, string value);
    string Instructions { set; }
    string LastChecked { set; }
    string NextCheck { set; }
    void AddConditionalMenuItem(ConditionalMenuItem menuItem);
    Func<Task> EnterEditContingencyNumber { set; }
    Func<Task> OnTimerElapsed { set; }
}
