using System.Text;
using Android.Bluetooth;
using TelviNix.Mobile.Infrastructure.Printing;

namespace TelviNix.Tests.Support;

/// <summary>What a Zebra (ZPL) print job prints.</summary>
public static class PrintJobs
{
    /// <summary>The text of each field (^FD...^FS) of the job, row by row.</summary>
    public static IEnumerable<string> ZplFields(this PrintJob job) =>
        job.StringData.Split("\r\n").Where(l => l.Contains("^FD")).Select(l => l[(l.IndexOf("^FD") + 3)..^3]);

    /// <summary>Chooses the Bluetooth printer in range, a Zebra, with the printer chooser of the screen shown.</summary>
    public static void ChooseReceiptPrinter(this AndroidApp app)
    {
        app.Tap("layoutPrimary");
        app.Menu("Done");
        app.Tap("searchable_list_items", 2);
        app.Menu("Done");
    }

    /// <summary>Taps the print button; returns what the Bluetooth printer received.</summary>
    public static string Print(this AndroidApp app, string button)
    {
        var printed = BluetoothPrinterStandIn.Received.Length;
        return app.Tap(button) ? Encoding.ASCII.GetString(BluetoothPrinterStandIn.Received[printed..]) : null;
    }
}
