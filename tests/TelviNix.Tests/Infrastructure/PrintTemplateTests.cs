using System.Text;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// The thermal template engine that every receipt goes through: TemplateParser and TemplateTagFactory,
/// PrintLayoutEngine (wrapping, alignment, pages), PrintDocumentFormat and PrintDocument with the Zebra
/// (ZPL) and Toshiba (TPCL) command factories.
/// </summary>
[Collection(AppHostCollection.Name)]
public class PrintTemplateTests
{
    private readonly TemplateTagFactory factory = new();

    public PrintTemplateTests(AppHost host) => host.Reset();

    private TemplateDocument Parse(string template) => new TemplateParser(factory, IoC.Resolve<IEventTracker>()).Parse(template);

    private string[] TextLines(string template) =>
        new PrintLayoutEngine(Parse(template), 1).GetPrintableLines().ToTextOnlyReceipt().Split(Environment.NewLine);

    private PrintJob[] Jobs(string template, PrinterLanguage language)
    {
        var document = Parse(template);
        var format = PrintDocumentFormat.CreateFrom(document, language);
        return PrintDocument.CreateFor(format, new PrintLayoutEngine(document, format).GetPrintableLines()).ToPrintJobs();
    }

    [Theory]
    [InlineData("L", "abc     ")]
    [InlineData("R", "     abc")]
    [InlineData("C", "  abc   ")]
    [InlineData("c", "  abc   ")]
    public void A_value_is_aligned_within_its_field(string alignment, string expected)
    {
        Assert.Equal(expected, TextLines($"{{BODY}}{{LITERAL|0|8|{alignment}|abc}}{{CR|1}}{{/BODY}}")[0]);
    }

    [Fact]
    public void Fields_print_side_by_side_at_their_start_columns()
    {
        Assert.Equal("Qty   12  Oxygen", TextLines("{BODY}{LITERAL|0|3|L|Qty}{LITERAL|4|4|R|12}{LITERAL|10|6|L|Oxygen}{CR|1}{/BODY}")[0]);
    }

    [Theory]
    [InlineData("the quick brown fox jumps", 10, new[] { "the quick", "brown fox", "jumps" })]
    [InlineData("abcdefghijkl", 5, new[] { "abcde", "fghij", "kl" })]
    [InlineData("one,two-three", 5, new[] { "one,", "two-", "three" })]
    [InlineData("first\nsecond", 10, new[] { "first", "second" })]
    public void A_long_value_wraps_onto_more_lines_at_word_breaks(string text, int size, string[] expected)
    {
        var lines = TextLines($"{{BODY}}{{LITERAL|0|{size}|L|{text}}}{{CR|1}}{{/BODY}}");

        Assert.Equal(expected, lines.Take(expected.Length).Select(l => l.TrimEnd()));
    }

    [Fact]
    public void A_wrapped_field_keeps_the_other_columns_aligned_below_it()
    {
        var lines = TextLines("{BODY}{LITERAL|0|4|L|aa bb}{LITERAL|6|3|R|7}{LITERAL|10|2|L|z}{CR|1}{/BODY}");

        Assert.Equal(new[] { "aa      7 z", "bb" }, lines.Take(2).Select(l => l.TrimEnd()));
    }

    [Fact]
    public void Pages_repeat_the_header_and_footer_and_are_numbered()
    {
        var lines = TextLines("{TEMPLATE|6|2.1}{HEAD}{LITERAL|0|4|L|HEAD}{CR|1}{/HEAD}" +
                              "{BODY}{LITERAL|0|1|L|a}{CR|1}{LITERAL|0|1|L|b}{CR|1}{LITERAL|0|1|L|c}{CR|1}{/BODY}" +
                              "{FOOT}{LITERAL|0|4|L|FOOT}{CR|1}{/FOOT}").Select(l => l.TrimEnd()).ToArray();

        Assert.Equal(new[]
        {
            "HEAD", "a", "b", "FOOT", "Version: 2.1    Page: 1", "",
            "HEAD", "c", "", "FOOT", "Version: 2.1    Page: 2", ""
        }, lines);
    }

    [Fact]
    public void A_header_taller_than_a_line_leaves_the_first_page_no_more_rows_than_the_next()
    {
        var lines = TextLines("{TEMPLATE|7|2.1}{HEAD}{BARCODE|0|2|H1}{CR|1}{/HEAD}" +
                              "{BODY}{LITERAL|0|1|L|a}{CR|1}{LITERAL|0|1|L|b}{CR|1}{LITERAL|0|1|L|c}{CR|1}{LITERAL|0|1|L|d}{CR|1}{/BODY}")
            .Select(l => l.TrimEnd()).ToArray();

        Assert.Equal(new[]
        {
            "{BARCODE::2::H1::L}", "a", "b", "c", "Version: 2.1    Page: 1", "",
            "{BARCODE::2::H1::L}", "d", "", "", "Version: 2.1    Page: 2", ""
        }, lines);
    }

    [Fact]
    public void Without_a_page_size_the_receipt_is_one_page_with_the_version_alone()
    {
        var lines = TextLines("{TEMPLATE|0|3}{BODY}{LITERAL|0|1|L|a}{CR|1}{/BODY}");

        Assert.Equal(new[] { "a", "Version: 3", "" }, lines.Select(l => l.TrimEnd()));
    }

    [Theory]
    [InlineData("{BODY}{NOSUCHTAG|0|4|L}{LITERAL|0|2|L|ok}{CR|1}{/BODY}", "Invalid Tag Type NOSUCHTAG")]
    [InlineData("{BODY}{LOGO|0|0|0}{LITERAL|0|2|L|ok}{CR|1}{/BODY}", "Logo is only supported in the header and footer sections.")]
    [InlineData("{BODY}{LITERAL|0|2|X|ok}{CR|1}{/BODY}", "Invalid Alignment 'X' for tag Literal. The only values allowed are: L,R,C.")]
    [InlineData("{BODY}{LITERAL|zero|2|L|ok}{CR|1}{/BODY}", "Invalid start position 'zero' for Tag 'Literal'")]
    public void A_template_mistake_is_reported_and_the_rest_still_prints(string template, string error)
    {
        var lines = TextLines(template);

        Assert.Contains(error, factory.Errors);
        Assert.Equal("ok", lines[0].Trim());
    }

    [Fact]
    public void A_zebra_receipt_is_one_ZPL_label_with_a_line_per_row()
    {
        var job = Assert.Single(Jobs("{BODY}{LITERAL|0|10|L|Oxygen}{CR|1}{LITERAL|0|10|L|Nitrogen}{CR|1}{/BODY}", PrinterLanguage.Zebra));

        // 3 line heights of margin above and below two 24-dot rows: 72 + 48 + 72 dots.
        Assert.Equal("^XA^LL192^CI28^CFD,18\r\n^FO0,72^FDOxygen^FS\r\n^FO0,96^FDNitrogen^FS\r\n^XZ", job.StringData);
        Assert.Equal(2, job.HeightInInches);
        Assert.Equal(Encoding.UTF8.GetBytes(job.StringData), job.ByteData);
    }

    [Fact]
    public void A_toshiba_receipt_is_one_TPCL_job_in_the_templates_code_page()
    {
        var job = Assert.Single(Jobs("{CODEPAGE|1252}{BODY}{LITERAL|0|10|L|Café}{CR|1}{/BODY}", PrinterLanguage.Toshiba));

        Assert.StartsWith("TEC BARCODE PRINTER JOB START", job.StringData);
        Assert.Contains("{D0280,1040,0280|}", job.StringData);
        Assert.Contains("{PC000;0000,0120,05,05,Q,00,B=Café|}\r\n", job.StringData);
        Assert.EndsWith("TEC BARCODE PRINTER JOB END<xpml><end/></xpml>=", job.StringData);
        Assert.Contains((byte)0xE9, job.ByteData);
    }

    [Theory]
    [InlineData(PrinterLanguage.Zebra, "^CFE,30")]
    [InlineData(PrinterLanguage.Toshiba, "05,05,A")]
    public void Each_printer_uses_its_own_font_before_the_general_one(PrinterLanguage language, string expected)
    {
        var job = Jobs("{FONT|5|A}{PRINTERFONT|30|E|Zebra}{BODY}{LITERAL|0|2|L|x}{CR|1}{/BODY}", language)[0];

        Assert.Contains(expected, job.StringData);
    }

    [Theory]
    [InlineData("E:ARIAL.FNT", true)]
    [InlineData("ARIAL.FNT", true)]
    [InlineData("D", false)]
    [InlineData(null, false)]
    public void A_font_named_by_path_is_a_font_downloaded_to_the_zebra(string font, bool expected)
    {
        Assert.Equal(expected, ZplCommandFactory.IsZebraDriveFile(font));
    }

    [Fact]
    public void Barcodes_and_QR_codes_print_as_printer_commands_and_as_placeholders_in_text()
    {
        const string template = "{BODY}{BARCODE|100|10|A-42}{CR|1}{QRCODE|0|4|https://x}{CR|1}{/BODY}";

        var zpl = Jobs(template, PrinterLanguage.Zebra)[0].StringData;

        Assert.Contains("^FO100,72^BCN,80,N,N,N^FDA-42^FS", zpl);
        Assert.Contains("^BQN,2,4,M^FDMA,https://x^FS", zpl);
        Assert.Equal(new[] { "{BARCODE::10::A-42::R}", "{QRCODE::4::https://x::L}" }, TextLines(template).Take(2).Select(l => l.Trim()));
    }

    [Fact]
    public void Rows_that_no_longer_fit_the_page_height_go_into_the_next_print_job()
    {
        var format = new PrintDocumentFormat { Language = PrinterLanguage.Zebra, LineHeight = 24, MaxPageHeight = 200 };
        var lines = Enumerable.Range(1, 5).Select(i => new PrintableLine(24) { Text = $"row {i}" });

        var jobs = PrintDocument.CreateFor(format, lines).ToPrintJobs();

        Assert.Equal(3, jobs.Length);
        Assert.Contains("^FO0,72^FDrow 1^FS", jobs[0].StringData);
        Assert.Contains("^FO0,96^FDrow 2^FS", jobs[0].StringData);
        Assert.Contains("^FO0,72^FDrow 3^FS", jobs[1].StringData);
        Assert.Contains("^FO0,72^FDrow 5^FS", jobs[2].StringData);
    }
}
