// Stand-in for the Android host's part in starting the app, as a console program: it creates
// TelviNixApp through the handle constructor that the Android runtime uses, binds it (OnCreate) with
// its data in the folder given as the first argument (as a freshly installed app; else in the user's
// local application data), starts the launcher activity, then passes the user's input from standard input to the screen and
// prints what the screen shows after each line. Commands: type <id_name> <text>, tap <id_name> [n]
// (row n of a list, item n of a drop-down), scan <text> (the device's scanner, see DataWedge), menu
// <title>, dialog <button text>, sign <id_name> (a stroke on a signature pad), longpress (a long press
// on the screen's background, which opens the debug menu in secret mode), back, wait (lets
// background work and timers run), sleep <minutes> (the device left alone: due alarms and background
// work run), push <JSON object> (a push message with that data), notification <action> (an action of
// a notification showing), network off|on (the device's network goes or comes back), quit. While a
// dialog shows, it alone takes the input: a line that targets the screen under it is refused, and said so.
using Android.App;
using Android.Runtime;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Mobile.UI.Droid.Host;

// A label printer on the network, for the label printer settings (its address is entered there): at
// the port that network printers take raw print jobs on, when it is free.
TelviNix.Devices.NetworkPrinterStandIn NewLabelPrinter()
{
    try
    {
        return new TelviNix.Devices.NetworkPrinterStandIn(9100);
    }
    catch (System.Net.Sockets.SocketException)
    {
        return new TelviNix.Devices.NetworkPrinterStandIn();
    }
}

using var labelPrinter = NewLabelPrinter();
Console.WriteLine($"label printer at {labelPrinter.IpAddress} port {labelPrinter.Port}");

var app = new TelviNixApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
ActivityThread.BindApplication(app, args.FirstOrDefault());
ActivityThread.StartLauncherActivity();
Settle();
Console.Write(ActivityThread.DescribeScreen());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }

    Console.WriteLine("> " + line.Trim());
    if (words[0] == "quit")
    {
        break;
    }

    var rest = words.Length > 1 ? words[1] : string.Empty;
    var arguments = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    try
    {
        var missed = words[0] switch
        {
            "type" when arguments.Length > 0 => ActivityThread.TypeText(arguments[0], arguments.ElementAtOrDefault(1) ?? string.Empty) ? null : $"no enabled text field {arguments[0]}",
            "tap" when arguments.Length == 1 => ActivityThread.Tap(arguments[0]) ? null : $"no enabled view {arguments[0]}",
            "tap" when arguments.Length == 2 && int.TryParse(arguments[1], out var row) => ActivityThread.Tap(arguments[0], row) ? null : $"no row {row} of {arguments[0]} to tap",
            "scan" when rest.Length > 0 => DataWedge.Scan(rest) ? null : "no receiver took the scan",
            "menu" when rest.Length > 0 => ActivityThread.SelectMenuItem(rest) ? null : $"no enabled menu item {rest}",
            "dialog" when rest.Length > 0 => ActivityThread.PressDialogButton(rest) ? null : $"no button {rest} in a dialog",
            "sign" when arguments.Length == 1 => ActivityThread.Sign(arguments[0]) ? null : $"no enabled view {arguments[0]}",
            "longpress" => ActivityThread.LongPress() ? null : "no long press taken",
            "back" => Run(ActivityThread.Back),
            "wait" => Run(ActivityThread.Wait),
            "sleep" when int.TryParse(rest, out var minutes) => Run(() => ActivityThread.PassTime(TimeSpan.FromMinutes(minutes))),
            "push" when rest.Length > 0 => Firebase.Messaging.FirebaseMessaging.Deliver(System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(rest)) ? null : "no messaging service",
            "network" when rest is "off" or "on" => Run(() => ActivityThread.SetNetworkAvailable(rest == "on")),
            "notification" when rest.Length > 0 => ActivityThread.PressNotificationAction(rest) ? null : $"no notification action {rest}",
            _ => throw new ArgumentException("commands: type <id_name> <text>, tap <id_name> [n], scan <text>, menu <title>, dialog <button text>, sign <id_name>, longpress, back, wait, sleep <minutes>, push <JSON object>, notification <action>, network off|on, quit"),
        };
        if (missed != null)
        {
            // A line that targets the screen under a dialog: the dialog takes the input until it closes.
            var under = words[0] switch
            {
                "type" or "tap" or "sign" => ActivityThread.IsUnderDialog(arguments[0]) ? arguments[0] : null,
                "menu" or "longpress" => ActivityThread.IsUnderDialog() ? "the screen" : null,
                _ => null,
            };
            Console.WriteLine(under != null ? $"  ({under} is under a dialog, which takes the input until it closes)" : $"  ({missed} on the screen)");
        }
    }
    catch (Exception ex)
    {
        Console.WriteLine("  ! " + ex.GetType().Name + ": " + ex.Message);
    }

    Settle();
    Console.Write(ActivityThread.DescribeScreen());
}

// The system ends the app's process, whatever of its work still runs.
Environment.Exit(0);

static string Run(Action action)
{
    action();
    return null;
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
