/*
 * Modal that shows the commit log after a password step. The controller reads the entered password
 * and a zip stream of the log from the view.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICommitLogAdapter : IModalAdapter
{
    string Password { get; }
    Func<Task> ShowLogClicked { set; }
    string CommitLog { set; }
    Stream CommitLogZipStream { get; }
    bool ShowPassword { set; }
    bool ShowLog { set; }
}
