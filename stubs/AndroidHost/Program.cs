// Stand-in for the Android host's part in starting the app, as a console program: it creates
// TelviNixApp through the handle constructor that the Android runtime uses, binds it (OnCreate),
// starts the launcher activity, then passes the user's input from standard input to the screen and
// prints what the screen shows after each line. Commands: type <id_name> <text>, tap <id_name>,
// back, quit.
using Android.App;
using Android.Runtime;
using TelviNix.Mobile.UI.Droid;

var app = new TelviNixApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
ActivityThread.BindApplication(app);
ActivityThread.StartLauncherActivity();
Settle();
Console.Write(ActivityThread.DescribeScreen());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }

    Console.WriteLine("> " + line.Trim());
    if (words[0] == "quit")
    {
        break;
    }

    try
    {
        var reached = words switch
        {
            ["type", var name, .. var text] => ActivityThread.TypeText(name, text.FirstOrDefault() ?? string.Empty),
            ["tap", var name] => ActivityThread.Tap(name),
            ["back"] => Back(),
            _ => throw new ArgumentException("commands: type <id_name> <text>, tap <id_name>, back, quit"),
        };
        if (!reached)
        {
            Console.WriteLine($"  (no enabled view {words[1]} on the screen)");
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine("  ! " + ex.GetType().Name + ": " + ex.Message);
    }

    Settle();
    Console.Write(ActivityThread.DescribeScreen());
}

static bool Back()
{
    ActivityThread.Back();
    return true;
}

// Runs the app until it waits on the user; what the app throws on its main thread is printed.
static void Settle()
{
    for (var attempt = 0; attempt < 10; attempt++)
    {
        try
        {
            ActivityThread.RunUntilSettled();
            return;
        }
        catch (Exception ex)
        {
            Console.WriteLine("  ! " + ex.GetType().Name + ": " + ex.Message);
        }
    }
}
