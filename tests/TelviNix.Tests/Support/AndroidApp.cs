using System.Collections.Concurrent;
using Android.App;
using Android.Runtime;
using ServiceStack.Text;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Mobile.UI.Droid.Host;
using Xunit;

namespace TelviNix.Tests.Support;

/// <summary>
/// Tests that drive the running app share one app, alone (the Android host and the IoC container are
/// process-wide).
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public class AndroidAppCollection : ICollectionFixture<AndroidApp>, ICollectionFixture<AppServer>
{
    public const string Name = "Android app";
}

/// <summary>
/// The app started and driven as stubs/AndroidHost starts and drives it, with the host's commands as
/// methods: TelviNixApp through its handle constructor, bound
/// by the Android host stand-in (OnCreate), with its data in a temporary folder (the host makes it the
/// process's home, so that the app's documents folder, where AndroidFileSystem keeps the databases,
/// lies in it). The host's main thread is a thread of
/// its own here: each call runs on it and returns once the app waits on the user, so what the app
/// throws on its main thread fails the test.
/// </summary>
public sealed class AndroidApp : IDisposable
{
    private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    private readonly string dataDirectory = Directory.CreateTempSubdirectory("tnx-app-").FullName;
    private readonly string home = Environment.GetEnvironmentVariable("HOME");

    public AndroidApp()
    {
        new Thread(() =>
        {
            foreach (var action in work.GetConsumingEnumerable())
            {
                action();
            }
        }) { IsBackground = true, Name = "main" }.Start();

        Bind();
    }

    /// <summary>
    /// The app's documents folder (AndroidFileSystem.DataPath).
    /// </summary>
    public string DocumentsDirectory => Path.Combine(dataDirectory, "Documents");

    /// <summary>
    /// Starts the launcher activity, as the device's home screen does.
    /// </summary>
    public void StartLauncher() => Run(ActivityThread.StartLauncherActivity);

    /// <summary>
    /// Types into the shown text field with this id name; false when there is none or it is disabled.
    /// </summary>
    public bool Type(string idName, string text) => Run(() => ActivityThread.TypeText(idName, text));

    /// <summary>
    /// Taps the shown view with this id name; false when there is none or it is disabled.
    /// </summary>
    public bool Tap(string idName) => Run(() => ActivityThread.Tap(idName));

    /// <summary>
    /// Taps row n (from 1, as Screen numbers them) of the shown list with this id name, or picks item
    /// n of the drop-down that the view opens; false when there is no such row or it takes no tap.
    /// </summary>
    public bool Tap(string idName, int row) => Run(() => ActivityThread.Tap(idName, row));

    /// <summary>
    /// Scans the text with the device's scanner (the DataWedge broadcast of stubs/AndroidHost); false
    /// when no receiver of the app takes it.
    /// </summary>
    public bool Scan(string text) => Run(() => DataWedge.Scan(text));

    /// <summary>
    /// Picks the shown, enabled item with this title of the screen's options menu or of a menu that a
    /// view shows (the home screen's drawer); false when there is none or a dialog covers the screen.
    /// </summary>
    public bool Menu(string title) => Run(() => ActivityThread.SelectMenuItem(title));

    /// <summary>
    /// Presses the button or picks the item with this text in the top dialog; false when it has none.
    /// </summary>
    public bool Dialog(string text) => Run(() => ActivityThread.PressDialogButton(text));

    /// <summary>
    /// Taps the home screen's action with this name; false when the home screen lists none.
    /// </summary>
    public bool TapAction(string name)
    {
        var row = Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.EndsWith(". " + name, StringComparison.Ordinal));
        return row != null && Tap("home_action_page_actions", int.Parse(row[..row.IndexOf('.')]));
    }

    /// <summary>
    /// Draws a stroke on the shown signature pad with this id name; false when there is none.
    /// </summary>
    public bool Sign(string idName) => Run(() => ActivityThread.Sign(idName));

    public void Back() => Run(ActivityThread.Back);

    /// <summary>
    /// Lets the app's background work and timers run until it waits on the user again.
    /// </summary>
    public void Wait() => Run(ActivityThread.Wait);

    /// <summary>
    /// A long press on the screen's background; false when the screen takes none.
    /// </summary>
    public bool LongPress() => Run(ActivityThread.LongPress);

    /// <summary>
    /// Leaves the device alone for this long: the alarms and background work that come due run.
    /// </summary>
    public void Sleep(TimeSpan time) => Run(() => ActivityThread.PassTime(time));

    /// <summary>
    /// The device's network goes (false) or comes back (true).
    /// </summary>
    public void Network(bool available) => Run(() => ActivityThread.SetNetworkAvailable(available));

    /// <summary>
    /// A push message with this data arrives.
    /// </summary>
    public bool Push(IDictionary<string, string> data) => Run(() => Firebase.Messaging.FirebaseMessaging.Deliver(data));

    /// <summary>
    /// Presses an action of a notification showing.
    /// </summary>
    public bool Notification(string action) => Run(() => ActivityThread.PressNotificationAction(action));

    /// <summary>
    /// Ends the app as the system ends its process (its dialogs and screens close) and starts it
    /// again on the same data: a new TelviNixApp is bound.
    /// </summary>
    public void Restart()
    {
        Run(() =>
        {
            foreach (var dialog in Android.App.Dialog.Showing.Reverse())
            {
                dialog.Cancel();
            }

            foreach (var activity in ActivityThread.Activities)
            {
                activity.Finish();
            }
        });
        Bind();
    }

    /// <summary>
    /// What the screen shows (ActivityThread.DescribeScreen): the current activity and its title, its
    /// menu, its views' texts, lists' numbered rows, dialogs with their buttons and items, new toasts.
    /// </summary>
    public string Screen => Run(ActivityThread.DescribeScreen);

    /// <summary>
    /// Stops the main thread and gives the tests after these the home folder back, and ServiceStack's
    /// JSON defaults, which the app's start (ApiConfig.Configure) changed for the whole process. The
    /// data folder stays: the app's storage stays installed in the process.
    /// </summary>
    public void Dispose()
    {
        work.CompleteAdding();
        JsConfig.Reset();
        Environment.SetEnvironmentVariable("HOME", home);
    }

    private void Bind() => Run(() => ActivityThread.BindApplication(new TelviNixApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer), dataDirectory));

    /// <summary>
    /// Runs the action on the main thread, as the app's own code runs, and returns once the app waits
    /// on the user.
    /// </summary>
    public void Run(Action action) => Run(() =>
    {
        action();
        return true;
    });

    private T Run<T>(Func<T> action)
    {
        var done = new TaskCompletionSource<T>();
        work.Add(() =>
        {
            try
            {
                var result = action();
                ActivityThread.RunUntilSettled();
                done.SetResult(result);
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
        });
        return done.Task.GetAwaiter().GetResult();
    }
}
