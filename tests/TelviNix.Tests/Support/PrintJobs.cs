using TelviNix.Mobile.Infrastructure.Printing;

namespace TelviNix.Tests.Support;

/// <summary>What a Zebra (ZPL) print job prints.</summary>
public static class PrintJobs
{
    /// <summary>The text of each field (^FD...^FS) of the job, row by row.</summary>
    public static IEnumerable<string> ZplFields(this PrintJob job) =>
        job.StringData.Split("\r\n").Where(l => l.Contains("^FD")).Select(l => l[(l.IndexOf("^FD") + 3)..^3]);
}
