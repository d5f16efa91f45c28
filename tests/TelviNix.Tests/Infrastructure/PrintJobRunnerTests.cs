using System.Text;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Sending print jobs to the chosen printer (PrintJobRunner over the writer that PrinterWriterFactory
/// picks for the printer's language).
/// </summary>
[Collection(AppHostCollection.Name)]
public class PrintJobRunnerTests
{
    private static readonly byte[] ToshibaReady = Encoding.ASCII.GetBytes("<?00");
    private static readonly byte[] ToshibaIssued = Encoding.ASCII.GetBytes("\u0002\u001b40");

    private readonly PrinterLink link = new();
    private readonly List<int> progress = new();

    public PrintJobRunnerTests(AppHost host) => host.Reset();

    private static PrintJob Job(string text) => new(Encoding.UTF8.GetBytes(text), text);

    private PrintResult Print(PrinterLanguage language, params PrintJob[] jobs) =>
        new PrintJobRunner(PrinterWriterFactory.CreateWriter(language, link), progress.Add).Print(jobs);

    [Fact]
    public void A_zebra_printer_is_switched_to_ZPL_and_gets_every_job_in_order()
    {
        var result = Print(PrinterLanguage.Zebra, Job("^XA1^XZ"), Job("^XA2^XZ"));

        Assert.Equal(PrintResult.Success, result);
        Assert.Equal(new[] { "! U1 setvar \"device.languages\" \"zpl\"\r\n", "^XA1^XZ", "^XA2^XZ" },
            link.Written.Select(b => Encoding.UTF8.GetString(b)));
        Assert.Equal(new[] { 25, 50, 75, 75, 100 }, progress);
    }

    [Fact]
    public void The_first_job_the_printer_refuses_ends_the_print()
    {
        link.FailWritesAfter = 2;

        var result = Print(PrinterLanguage.Zebra, Job("1"), Job("2"), Job("3"));

        Assert.Equal(PrintResult.UnableToWrite, result);
        Assert.Equal(2, link.Written.Count);
    }

    [Fact]
    public void A_ready_toshiba_printer_prints_and_confirms_the_issue()
    {
        link.Replies.Enqueue(ToshibaReady);
        link.Replies.Enqueue(ToshibaIssued);

        var result = Print(PrinterLanguage.Toshiba, Job("job"));

        Assert.Equal(PrintResult.Success, result);
        Assert.Equal(new[] { TpclCommands.SetPrintMode, "{FM|}", "job" }, link.Written.Select(b => Encoding.ASCII.GetString(b)));
    }

    [Fact]
    public void A_toshiba_printer_that_never_reports_ready_gets_no_job_after_five_status_requests()
    {
        var result = Print(PrinterLanguage.Toshiba, Job("job"));

        Assert.Equal(PrintResult.UnableToWrite, result);
        Assert.Equal(5, link.Written.Count(b => Encoding.ASCII.GetString(b) == "{FM|}"));
        Assert.DoesNotContain(link.Written, b => Encoding.ASCII.GetString(b) == "job");
    }

    [Theory]
    [InlineData("\u0002\u001b41", true)]
    [InlineData("", true)]
    [InlineData("\u0002\u001b40", false)]
    public void A_toshiba_job_counts_as_done_only_on_the_printers_issue_reply(string reply, bool connected)
    {
        link.Replies.Enqueue(ToshibaReady);
        link.Replies.Enqueue(Encoding.ASCII.GetBytes(reply));
        link.IsNotConnected = !connected;

        Assert.Equal(PrintResult.UnableToVerifyCompletion, Print(PrinterLanguage.Toshiba, Job("job")));
    }

    [Fact]
    public void A_broken_connection_gives_an_unexpected_error_instead_of_a_crash()
    {
        var result = new PrintJobRunner(PrinterWriterFactory.CreateWriter(PrinterLanguage.Zebra, null), progress.Add).Print(new[] { Job("x") });

        Assert.Equal(PrintResult.UnexpectedError, result);
    }

    /// <summary>
    /// The Bluetooth or network link to a printer: keeps what is written, answers reads from the replies
    /// the test queues (nothing when none is left), and can refuse writes after a number of them.
    /// </summary>
    private sealed class PrinterLink : IDeviceConnection
    {
        public List<byte[]> Written { get; } = new();

        public Queue<byte[]> Replies { get; } = new();

        public int? FailWritesAfter { get; set; }

        public bool IsNotConnected { get; set; }

        public bool Open() => true;

        public bool Write(byte[] pageBytes)
        {
            if (Written.Count >= FailWritesAfter) return false;
            Written.Add(pageBytes);
            return true;
        }

        public byte[] Read(int maxLength, int timeoutMs = 1000) => Replies.Count > 0 ? Replies.Dequeue() : Array.Empty<byte>();

        public void FlushInputStream()
        {
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }
}
